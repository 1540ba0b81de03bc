/*
 * Plays one story animation step after its DelayTime via TimerManager. PlayAnim then asks
 * StoryManager whether AnimID names a camera animation, an object with an Animation component, or
 * a role with an Avatar. The name "disappear" hides the target instead of animating it. A
 * non-looping step with a NextAnimName schedules that clip to loop once the first clip's length
 * has elapsed, using the animation or avatar kept in fields.
 */
using UnityEngine;

public class StoryAnim
{
    private StoryAnimAttr animAttr;
    private Avatar avatar;
    private Animation animation;
    public StoryAnim(StoryAnimAttr animAttr)
    {
        this.animAttr = animAttr;
    }

    public void Play()
    {
        // PlayAnim's timer is stopped before being started, so calling Play again restarts the
        // delay.
        TimerManager.StopTimer(PlayAnim);
        TimerManager.StartTimer(PlayAnim, animAttr.DelayTime);
    }

    private void PlayAnim()
    {
        if (Singleton<StoryManager>.Instance.IsCameraAnim(animAttr.AnimID))
        {
            ShowStoryCamera(animAttr);
        }
        else if(Singleton<StoryManager>.Instance.IsObject(animAttr.AnimID))
        {
            PlayObjectAnim(animAttr);
        }
        else
        {
            PlayRoleAnim(animAttr);
        }
    }

    private void ShowStoryCamera(StoryAnimAttr animAttr)
    {
        Singleton<StoryManager>.Instance.PlayCameraAnim(animAttr.AnimName);
    }

    private void PlayObjectAnim(StoryAnimAttr animAttr)
    {
        GameObject go = Singleton<StoryManager>.Instance.GetAnimGameObject(animAttr.AnimID);
        if (go == null)
        {
            return;
        }
        animation = go.GetComponent<Animation>();

        if (animAttr.AnimName == "disappear")
        {
            go.SetActive(false);
            return;
        }

        go.SetActive(true);

        if (animAttr.IsLoop)
        {
            // The loop mode is set on the named clip's state before Play, so the clip loops from
            // its first pass.
            animation[animAttr.AnimName].wrapMode = WrapMode.Loop;
        }
        animation.Play(animAttr.AnimName);
        if (!animAttr.IsLoop && !string.IsNullOrEmpty(animAttr.NextAnimName))
        {
            TimerManager.StopTimer(PlayLoopObject);
            // The follow-up runs after the first clip's length and is then forced to loop.
            TimerManager.StartTimer(PlayLoopObject,animation[animAttr.AnimName].length);
        }
    }

    private void PlayLoopObject()
    { 
        animation[animAttr.NextAnimName].wrapMode = WrapMode.Loop;
        animation.Play(animAttr.NextAnimName);
    }

    private void PlayRoleAnim(StoryAnimAttr animAttr)
    {
        GameObject go = Singleton<StoryManager>.Instance.GetAnimGameObject(animAttr.AnimID);
        if (go == null)
        {
            return;
        }
        // Stored so that PlayLoopAnim, called later by the timer, reaches the same avatar.
        avatar = go.GetComponent<Avatar>();

        if (animAttr.AnimName == "disappear")
        {
            go.SetActive(false);
            return;
        }

        go.SetActive(true);

        avatar.PlayAnim(animAttr.AnimName, animAttr.IsLoop);

        if (!animAttr.IsLoop && !string.IsNullOrEmpty(animAttr.NextAnimName))
        {
            TimerManager.StopTimer(PlayLoopAnim);
            TimerManager.StartTimer(PlayLoopAnim,avatar.GetClipLength(animAttr.AnimName));
        }
    }

    private void PlayLoopAnim()
    {
        avatar.PlayAnim(animAttr.NextAnimName, true);
    }
}

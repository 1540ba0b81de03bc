/*
 * The login screen window. PlayGameOnclick is guarded by isclick, so repeated taps do nothing
 * until OnOpen resets the flag. It sends two SDK events and creates the player character. A player
 * who hasn't passed the first level is sent straight into a fixed battle; everyone else goes to
 * the main city. The playeMovie coroutine plays a full-screen movie and then sets Time.timeScale
 * back to 1.
 */
using UnityEngine;
using System.Collections;

public class LoginMainWin : WindowBase
{
    private bool isclick = false;
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
    }

    public override void OnActive()
    {
        base.OnActive();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        isclick = false;
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    /**
     * 播放视频
     */
    IEnumerator playeMovie()
    {
        // On handheld platforms Unity pauses while this movie plays, so the frame waits and the
        // timeScale reset take effect after playback.
        Handheld.PlayFullScreenMovie("CgAnimation.mp4", Color.black, FullScreenMovieControlMode.Hidden);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Time.timeScale = 1f;

        yield return null;
    }

    /**
     * 点击开始游戏 创建玩家，直接到战斗场景
     */
    public void PlayGameOnclick()
    {
        if (isclick)
        {
            return;
        }
        isclick = true;
        Singleton<SDKManager>.Instance.doEvent("game_startall");
        Singleton<SDKManager>.Instance.doEvent("game_Startper");

        //还没有通过第1关，第1关是写死的关卡
        if (Singleton<LevelManager>.Instance.MaxLevelIsFirst())
        {
            // Both branches create the same character. Only the first-level branch also sets the
            // fight level and loads the battle.
            Player.Instance.CreateCharacter(0, 5, 0, 0, 5);
            Singleton<LevelManager>.Instance.SetCurFightLevel(5010101);
            Player.Instance.SetGoBattleCharacter(5, 1);           //设置默认的主角
            SceneMapManager.GotoBattle(Singleton<LevelManager>.Instance.GetCurFightLevel(), 0);
        }
        else
        {
            Player.Instance.CreateCharacter(0, 5, 0, 0, 5);
            SceneMapManager.GotoMainCity(false);
        }
    }


    public void LoginQihu()
    {
        Singleton<SDKManager>.Instance.qihuLogin();
    }
}

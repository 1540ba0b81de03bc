/*
 * Drives the Animation's default clip with unscaled time and samples it every frame, so the clip
 * keeps moving while Time.timeScale is 0.
 */
using UnityEngine;

public class UnpauseAnimation : MonoBehaviour
{
    private Animation animation = null;

    private float deltaTime = 0.0f;

    private void Start()
    {
        animation = this.GetComponent<Animation>();
    }

    private void Update()
    {
        // deltaTime counts unscaled seconds since playback started and restarts whenever the
        // animation stops.
        if (!animation.isPlaying)
        {
            deltaTime = 0.0f;
            return;
        }
        AnimationState state = animation[animation.clip.name];
        state.time += Time.unscaledDeltaTime;
        deltaTime += Time.unscaledDeltaTime;
        // Overrides the time set just above; for example, a 2 s clip after 1.5 s real time gets
        // 0.75. Looping clips restart the count once it reaches the length.
        state.normalizedTime = deltaTime / state.length;
        if (deltaTime >= state.length)
        {
            if (state.wrapMode == WrapMode.Loop)
            {
                deltaTime = 0.0f;
            }
        }
        animation.Sample();
    }
}

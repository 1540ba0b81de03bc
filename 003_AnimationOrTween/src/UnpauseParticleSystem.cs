/*
 * Measures real time between frames and, only while Time.timeScale is 0, advances the particle
 * system by that amount, children included, without restarting it.
 */
using UnityEngine;

public class UnpauseParticleSystem : MonoBehaviour
{
    private float _timeAtLastFrame;

    private ParticleSystem _particleSystem;

    private float _deltaTime;

    public void Awake()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = this.gameObject.GetComponent<ParticleSystem>();
    }

    public void Update()
    {
        // The timestamp updates every frame, even when not paused, so the first paused step covers
        // just one frame.
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;
        if (Time.timeScale == 0.0f)
        {
            _particleSystem.Simulate(_deltaTime, true, false);
        }
    }
}

/*
 * Gathers every Animation component beneath a given object and keeps a table of float values keyed
 * by name, each starting at zero. Update is empty, so nothing here advances on its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePauseUseSkill : MonoBehaviour
{
    private Animation animation;
    private float curTime;
    private float deltaTime;
    private float progressTime;
    private float lastFrameTime;
    private AnimationState animState;
    private Animation[] animations;

    public float time;
    private float curtime;
    private float delayTime;

    private GameObject parent;

    private Dictionary<string, float>  m_times = new Dictionary<string, float>();

	
    void Update()
    {
        
    }

    public void GetCompentsChild(GameObject obj)
    {
        parent = obj;
        animations = obj.GetComponentsInChildren<Animation>();
        for (int i = 0, max = animations.Length; i < max; i++)
        {
            // Names already in the table are skipped, so children that share a name get a single
            // entry and repeat calls keep the earlier values.
            if (!m_times.ContainsKey(animations[i].name))
            {
                m_times.Add(animations[i].name, 0);
            }
        }
    }
}

/*
 * Base class for the AI behaviors: Behavior performs the action and Rest clears Timer.
 */
using UnityEngine;

public class Steering  {
    ///权重可在AI类中配置使其更像各种AI类型
    public float weight = 1f;
    public float Timer;
    public int AttackID = 0;
    void Start() {

    }

    void Update() {

    }

    public virtual void Rest()
    {
        Timer = 0;
    }

    public virtual void Behavior() {

    }
}

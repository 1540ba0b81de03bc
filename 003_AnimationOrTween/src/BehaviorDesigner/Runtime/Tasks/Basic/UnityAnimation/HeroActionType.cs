using UnityEngine;
using BehaviorDesigner.Runtime;


namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityAnimation
{
    /// <summary>
    /// HeroActionType分离为Animator的Layer进行处理，详细是将位移和攻击动作分离
    /// 这样做是因为合在一起动作单一，当位移任务是跟随点击方向需用到多种动作才能完成
    /// </summary>
    public enum HeroActionType
    {
        /// <summary>
        /// 默认状态
        /// </summary>
        ACTION_HERO_DEFAULT = 0,
        //移动状态
        ACTION_HERO_MOVE,
        //普通攻击状态
        ACTION_HERO_ATTACK
    }
}

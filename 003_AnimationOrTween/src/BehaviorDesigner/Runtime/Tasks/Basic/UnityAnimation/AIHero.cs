/*
 * A Behavior Designer action that drives the current hero on its own. Each instance keeps a map of
 * HeroMove and HeroAttack sub-states, switches to the one named by m_HeroAcitonType, and returns
 * that sub-state's OnUpdate result. The outer OnUpdate fails while the hero is dead or the
 * joystick is pressed, and otherwise runs at most once per 0.02 s. When needed it retargets the
 * nearest monster, and for close-combat jobs it may start a normal attack first. The sub-states
 * only override OnUpdate, and only OnUpdate is called on them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityAnimation
{
    public class AIHero : Action
    {
        public HeroActionType m_HeroAcitonType;
        //状态处理器'
        private AIHero m_CatcheAIHero;
        /// <summary>
        /// OnStart checks ContainsKey before adding, so repeated starts reuse the same sub-state
        /// objects.
        /// </summary>
        private Dictionary<HeroActionType, AIHero> m_states = new Dictionary<HeroActionType, AIHero>();
        private float m_DealyTime;
        private float m_time = 0f;
        public override void OnStart()
        {
            if (!m_states.ContainsKey(HeroActionType.ACTION_HERO_ATTACK))
            {
                m_states.Add(HeroActionType.ACTION_HERO_ATTACK, new HeroAttack());
            }
            if (!m_states.ContainsKey(HeroActionType.ACTION_HERO_MOVE))
            {
                m_states.Add(HeroActionType.ACTION_HERO_MOVE, new HeroMove());
            }
            // Every start begins in the Move sub-state.
            m_CatcheAIHero = m_states[HeroActionType.ACTION_HERO_MOVE];
        }
        public override TaskStatus OnUpdate()
        {
            if (Player.Instance.CurHero.Dead || JoyStick.Instance.Pressed)
            {
                return TaskStatus.Failure;
            }
            m_time += Time.deltaTime;
            // At 60 fps (about 0.0167 s per frame) the logic runs on roughly every second frame.
            if (m_time > 0.02f)
            {
                m_time = 0;
                //如果没有敌人找最近的敌人
                if (GameCoreController.Instance.TargetEnemy == null || GameCoreController.Instance.TargetEnemy.Dead || JoyStick.Instance.Enable)
                {
                    // Retargets when there is no target, the target is dead, or the joystick was
                    // used, and clears the joystick's Enable flag.
                    JoyStick.Instance.Enable = false;
                    GameCoreController.Instance.GetRecentlyMonsterPos();
                }
                //攻击前如果MOve状态下靠近普通技能切入普通技能
                if (GameCoreController.Instance.TargetEnemy != null && Player.Instance.IsInfighting(Player.Instance.CurHero.RoleProperAttrTable.job))
                {
                    float distion = GameCommon.Instance.GetDistance(GameCoreController.Instance.TargetEnemy.transform.position, Player.Instance.CurHero.CatchedTrans.position);
                    // Close-combat heroes whose target is 5 to 10 units away, and who are not
                    // using a move skill, start a normal attack and the task succeeds.
                    if (distion >= 5f && distion <= 10f && !Player.Instance.CurHero.IsMoveSkillUsing)
                    {
                        Player.Instance.CurHero.NormalAttack();
                        return TaskStatus.Success;
                    }
                }
                if (m_HeroAcitonType == HeroActionType.ACTION_HERO_MOVE)
                {
                    // This timer only adds on throttled ticks, so its 1 s threshold takes longer
                    // in real time. At 60 fps it gains 0.0167 every other frame, which is about 2
                    // s.
                    m_DealyTime += Time.deltaTime;
                    if (m_DealyTime > 1f)
                    {
                        m_DealyTime = 0;
                        SwithState(m_HeroAcitonType);
                    }
                }
                else
                {
                    SwithState(m_HeroAcitonType);
                }

                if (m_CatcheAIHero != null)
                {
                    // The task's status comes from whichever sub-state is active.
                    return m_CatcheAIHero.OnUpdate();
                }

                return TaskStatus.Failure;
            }
            return TaskStatus.Failure;
        }
        public void SwithState(HeroActionType type)
        {
            // Types with no entry, such as the default one, keep the current sub-state.
            if (m_states.ContainsKey(type))
            {
                m_DealyTime = 0;
                m_CatcheAIHero = m_states[type];
            }
        }
    }

    /// <summary>
    /// Hero操作时的 跑动的状态
    /// </summary>
    public class HeroMove : AIHero
    {
        private Vector3 m_TargetPosition;
        private Vector3 m_position;
        private float m_distance;
        public override TaskStatus OnUpdate()
        {
            // Without an enemy, the hero heads for the battle's goal position instead.
            if (GameCoreController.Instance.TargetEnemy == null)
            {
                m_TargetPosition = Singleton<BattleManager>.Instance.GoTargetPsoition;
            }
            else
            {
                m_TargetPosition = GameCoreController.Instance.TargetEnemy.transform.position;
                m_distance = GameCommon.Instance.GetDistance(m_TargetPosition, Player.Instance.CurHero.CatchedTrans.position);
                if (m_distance <= Player.Instance.CurHero.NormalAttackDistance)
                {
                    // Fails once the hero is within normal attack range, so the caller can switch
                    // to attacking.
                    return TaskStatus.Failure;
                }
            }

            // A zero vector means there is no destination, so nothing is issued.
            if (m_TargetPosition == Vector3.zero)
            {
                return TaskStatus.Failure;
            }
            Player.Instance.CurHero.RunToPosition(m_TargetPosition);
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Hero操作时的 攻击的状态
    /// </summary>
    public class HeroAttack : AIHero
    {
        private Vector3 m_TargetPosition;
        private float m_DealyTime;
        public override TaskStatus OnUpdate()
        {
            m_TargetPosition = GameCoreController.Instance.TargetEnemy == null ? Vector3.zero : GameCoreController.Instance.TargetEnemy.transform.position;
            if (m_TargetPosition == Vector3.zero)
            {
                return TaskStatus.Failure;
            }
            // Attacks at most once per 0.2 s of added delta time, and reports Success while
            // waiting.
            m_DealyTime += Time.deltaTime;
            if (m_DealyTime > 0.2f)
            {
                m_DealyTime = 0;
                Player.Instance.CurHero.NormalAttack();
            }
            return TaskStatus.Success;
        }
    }
}

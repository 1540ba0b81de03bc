/*
 * Runs a monster's combat AI. Every 0.25 s it measures the distance to the current hero and picks
 * one action: flee, approach, attack, or return home once the hero is dead. The flee, approach and
 * return actions are Steering objects from the dictionary, started one frame later by a coroutine.
 * The inherited m_actionType is the shared gate: 0 means free, 1 flee, 2 approach, 3 attack and 4
 * return. A new action is chosen only while it is 0, and the steering objects and timer callbacks
 * set it back to 0. An attack runs in order: Attack waits the interval, AttackEnd strikes and
 * waits the skill's RunTime, then ChanagemIsAttackEnd frees the AI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIColomotion : Vehicle {

    private Steering m_steering;
    private Transform m_Cache_transform;
    private float m_distance;
    private int m_attackID;
    private int m_distance1;
    private int m_distance2;
    private float m_time = 0.0f;
    /// <summary>
    /// Filled once in Start. Dictionary.Add throws on a duplicate key, so these entries must be
    /// added only once per instance.
    /// </summary>
    private Dictionary<AIAcitonType, Steering> AIAcitonTypes = new Dictionary<AIAcitonType, Steering>();

    void Start() {
        // The transform is cached here because Update reuses it on every decision tick; base.Start
        // fills m_startPoint and m_attackDistance from m_enemy.
        m_Cache_transform = transform;
        base.Start();
        AIAcitonTypes.Add(AIAcitonType.Normal, new SteeringForIdle(this));
        AIAcitonTypes.Add(AIAcitonType.Near, new SteeringForNear(this));
        AIAcitonTypes.Add(AIAcitonType.Leave, new SteeringForLeave(this));
        AIAcitonTypes.Add(AIAcitonType.Eavsion, new SteeringForEavsion(this));
    }

    /// <summary>
    /// Cancels any pending attack timers so they do not fire on a disabled object, and returns the
    /// enemy to Idle with no action.
    /// </summary>
    void OnDisable() {
        if (m_enemy != null) {
            m_enemy.SwitchToState(ActStateType.Idle);
        }
        TimerManager.StopTimer(AttackEnd);
        TimerManager.StopTimer(ChanagemIsAttackEnd);
        m_actionType = 0;
    }

    void OnEnable() {
        // After re-enabling, the AI is free and allowed to start a new attack.
        m_isAttackEnd = true;
        m_actionType = 0;
    }

    void Update() {
        // While the hero is mid shape-change skill, enemies freeze.
        if (!Player.Instance.CurHero.Dead && Player.Instance.CurHero.ISShapeChangeUseSkill) return;
        // Hit reactions and death pause the AI. m_time does not advance in these states, so the
        // throttle is paused too.
        if (m_enemy.CurrentStateType == ActStateType.StandUP ||
            m_enemy.CurrentStateType == ActStateType.FallDown ||
            m_enemy.CurrentStateType ==ActStateType.BeHit ||
            m_enemy.CurrentStateType == ActStateType.Dead)
        {
            return;
        }
        m_time += Time.deltaTime;
        // Limits decisions to one per 0.25 s, which is about every 15th frame at 60 fps.
        if (m_time < 0.25f) return;
        m_time = 0;
        //逃跑结束取消
        if (m_enemy.CharacterNavMeshAgent.isActiveAndEnabled && m_enemy.CharacterNavMeshAgent.remainingDistance <= 0.0f && m_actionType == 2) {
            m_actionType = 0;
            m_enemy.SwitchToState(ActStateType.Idle);
        } else if (!m_enemy.CharacterNavMeshAgent.isActiveAndEnabled && m_actionType == 2) {
            m_actionType = 0;
            m_enemy.SwitchToState(ActStateType.Idle);
        }

        // The same end check applies to returning home (4).
        if (m_enemy.CharacterNavMeshAgent.isActiveAndEnabled && m_enemy.CharacterNavMeshAgent.remainingDistance <= 0.0f && m_actionType == 4) {
            m_actionType = 0;
            m_enemy.SwitchToState(ActStateType.Idle);
        } else if (!m_enemy.CharacterNavMeshAgent.isActiveAndEnabled && m_actionType == 4) {
            m_actionType = 0;
            m_enemy.SwitchToState(ActStateType.Idle);
        }

        m_distance = GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_Cache_transform.position);
        // The attack ID is computed on every tick and stored, because AttackEnd uses it later.
        m_attackID = m_enemy.ComputeAttackID();
        // Both distances are scaled by 10 and truncated, so they compare in tenths. For example,
        // 2.37 becomes 23 and an AttackDistance of 2.4 becomes 24, so the hero counts as in range.
        // A distance of 2.45 also becomes 24 and still counts.
        m_distance1 = (int)(m_distance * 10.0f);
        m_distance2 = (int)(m_enemy.CurrentSkill.skillTable.AttackDistance * 10.0f);
        //玩家死亡
        if (Player.Instance.CurHero.Dead) {
            // While the hero is dead, this branch returns on every tick and restarts the Leave
            // steering each time, until the enemy reaches its start point.
            TimerManager.StopTimer(AttackEnd);
            TimerManager.StopTimer(ChanagemIsAttackEnd);
            m_isAttackEnd = true;
            m_actionType = 4;
            StartCoroutine(LeaveWaitFrame());
            return;
        }

        //普通动作判定
        if (!m_isContinuedAttack) {
            //逃跑判定
            if (m_enemy.MonsterTable.AttackType == 2 && m_distance <= m_enemy.MonsterTable.AlertDistance && m_actionType == 0) {
                // Monsters with AttackType 2 flee once the hero is inside AlertDistance. Any
                // attack timers are cancelled first.
                TimerManager.StopTimer(AttackEnd);
                TimerManager.StopTimer(ChanagemIsAttackEnd);
                m_isAttackEnd = true;
                m_actionType = 1;
                StartCoroutine(EavsionWaitFrame());
            }//攻击判定
            else if (m_distance1 <= m_distance2 && m_actionType == 0) {
                // Marks the attack; the check at the end of Update starts it only when the
                // previous attack is done.
                m_actionType = 3;
            } //接近判定
            else if (m_distance <= m_enemy.MonsterTable.AlertArea && m_actionType == 0) {
                // Approach starts when the hero is inside AlertArea but out of skill range.
                TimerManager.StopTimer(AttackEnd);
                TimerManager.StopTimer(ChanagemIsAttackEnd);
                m_isAttackEnd = true;
                m_actionType = 2;
                StartCoroutine(NearWaitFrame());
            }

        } else if (m_distance <= m_enemy.CurrentSkill.skillTable.AttackDistance && m_actionType == 0) {
            // While chaining attacks, only the untruncated range is checked. If the hero is out of
            // range or the AI is busy, the chain flag is cleared and normal decisions resume on
            // the next tick.
            m_actionType = 3;
        }
        else
        {
            m_isContinuedAttack = false;
        }
        if (m_actionType == 3 && m_isAttackEnd)
        {
            // Because m_isAttackEnd gates this call, an attack in progress never restarts its
            // timer.
            Attack();
        }
    }

    /// <summary>
    /// Also called by the flee and approach steerings. The nav agent is swapped for an obstacle so
    /// the enemy holds still. AttackInterval is in milliseconds, so 1500 gives a 1.5 s wind-up.
    /// </summary>
    public override void Attack()
    {
        m_actionType = 3;
        m_enemy.CloseNavMeshAgent();
        m_enemy.OpenNavMeshObstacle();
        m_isAttackEnd = false;
        TimerManager.StartTimer(AttackEnd, m_enemy.MonsterTable.AttackInterval / 1000f);
    }

    /// <summary>
    /// If the enemy died during the wind-up, nothing is cast. With no current skill the AI is freed
    /// at once; otherwise it stays busy for the skill's RunTime.
    /// </summary>
    void AttackEnd() {
        if (m_enemy.Dead) {
            m_isAttackEnd = true;
            m_actionType = 0;
            return;
        }
        m_enemy.Attack(m_attackID);
        if (m_enemy.CurrentSkill == null) {
            m_isAttackEnd = true;
            m_actionType = 0;
        } else {
            TimerManager.StartTimer(ChanagemIsAttackEnd, m_enemy.CurrentSkill.RunTime);
        }
    }

    void ChanagemIsAttackEnd() {
        m_isAttackEnd = true;
        m_actionType = 0;
    }

    /// <summary>
    /// Each of these waits one frame and then runs the matching steering, so the behavior starts on
    /// the frame after the decision.
    /// </summary>
    IEnumerator EavsionWaitFrame() {
        yield return 0;
        AIAcitonTypes[AIAcitonType.Eavsion].Behavior();
    }

    IEnumerator NearWaitFrame() {
        yield return 0;
        AIAcitonTypes[AIAcitonType.Near].Behavior();
    }

    IEnumerator LeaveWaitFrame() {
        yield return 0;
        AIAcitonTypes[AIAcitonType.Leave].Behavior();
    }
}

/*
 * Approach behavior. If the hero is already in skill range it attacks straight away. Otherwise it
 * runs toward the hero and polls MoveEnd every 0.1 s, freeing the AI once in range so the next
 * decision tick can start the attack.
 */
using UnityEngine;

public class SteeringForNear : Steering {
    private Vehicle m_vehicle;
    private Vector3 m_targetPosition;
    private float m_distion;

    public SteeringForNear(Vehicle vehicle) {
        m_vehicle = vehicle;
    }

    public override void Rest() {
        base.Rest();
    }
    public override void Behavior() {
        // Without a skill there is no range to work from, so the call does nothing.
        if (m_vehicle.m_enemy == null || m_vehicle.m_enemy.CurrentSkill == null || m_vehicle.m_enemy.CurrentSkill.skillTable == null)
        {
            return;
        }
        m_targetPosition = Player.Instance.CurHero.CatchedTrans.position;
        m_distion = GameCommon.Instance.GetDistance(m_targetPosition, m_vehicle.m_enemy.CatchedTrans.position);
        if (m_distion <= m_vehicle.m_enemy.CurrentSkill.skillTable.AttackDistance) {
            m_vehicle.Attack();
        } else {
            // The enemy stops 0.5 short of its attack range. For example, 10 units from the hero
            // with AttackDistance 3, it travels 7.5 and stops 2.5 away.
            m_vehicle.m_moveTargetPos = m_vehicle.m_enemy.CatchedTrans.position + (m_targetPosition - m_vehicle.m_enemy.CatchedTrans.position).normalized * (m_distion - m_vehicle.m_enemy.CurrentSkill.skillTable.AttackDistance + 0.5f);
            m_vehicle.m_enemy.RunToPosition(m_vehicle.m_moveTargetPos);
            TimerManager.StartTimer(MoveEnd, 0.1f, true);
        }
    }

    /// <summary>
    /// Stops polling and frees the AI if the enemy is gone or dead.
    /// </summary>
    public void MoveEnd() {
        if (m_vehicle.m_enemy == null) {
            m_vehicle.m_actionType = 0;
            TimerManager.StopTimer(MoveEnd);
            return;
        }
        if (m_vehicle.m_enemy.Dead)
        {
            m_vehicle.m_actionType = 0;
            TimerManager.StopTimer(MoveEnd);
            return;
        }
        // The stop distance follows the current skill's AttackDistance, or 3 units without a skill.
        float reach = (m_vehicle.m_enemy.CurrentSkill != null && m_vehicle.m_enemy.CurrentSkill.skillTable != null) ? m_vehicle.m_enemy.CurrentSkill.skillTable.AttackDistance : 3f;
        if (m_vehicle.m_enemy!=null && GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_vehicle.m_enemy.CatchedTrans.position) <= reach) {
            // Freeing the AI here, instead of attacking, leaves the attack to the decision logic.
            TimerManager.StopTimer(MoveEnd);
            m_vehicle.m_actionType = 0;
            m_vehicle.m_enemy.SwitchToState(ActStateType.Idle);
        }
    }
}

/*
 * Makes a monster flee. Behavior picks a point further along the line from the hero through the
 * enemy, then starts a timer that calls Attack every 0.1 s. Attack runs the enemy toward that
 * point until a wall is close behind or the point is reached, then turns the enemy to the hero and
 * starts Vehicle.Attack.
 */
using UnityEngine;

public class SteeringForEavsion : Steering {

    private Vector3 m_position;
    private Vehicle m_vehicle;
    private Vector3 m_moveTargetPos = Vector3.zero;
    private float m_moveDistance = 0;
    private float m_DistanceA;
    private float m_DistanceB;
    private float m_distance = 0f;
    Vector3 m_RaycastDircetion;
    Vector3 m_RaycastDistation;
    Vector3 m_Dircetion;
    Vector3 m_point1 = Vector3.zero;
    Vector3 m_point2 = Vector3.zero;
    Vector3 m_point3 = Vector3.zero;
    public SteeringForEavsion(Vehicle vehicle) {
        m_vehicle = vehicle;
    }

    public override void Rest() {
        base.Rest();
        Timer = 0;
    }



    public override void Behavior() {
        m_distance = 0;
        m_moveDistance = 0;
        m_position = m_vehicle.m_enemy.CatchedTrans.position;
        m_DistanceA = m_vehicle.m_attackDistance;
        m_DistanceB = GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_position);
        m_RaycastDircetion = (m_position - Player.Instance.CurHero.CatchedTrans.position).normalized;
        m_RaycastDistation = new Vector3(m_position.x, 1, m_position.z);
        // For example, with m_attackDistance 8 and the hero 3 away, the enemy retreats another 4.9
        // units and stops 7.9 from the hero, just inside its attack range.
        m_moveTargetPos = m_RaycastDircetion.normalized * (m_DistanceA - m_DistanceB - 0.1f) + m_position;
        m_point1 = m_moveTargetPos;
        // This repeating timer is stopped in every branch that ends the flight.
        TimerManager.StartTimer(Attack, 0.1f, true);
    }

    private void Attack() {
        if (m_vehicle.m_enemy == null) {
            m_vehicle.m_actionType = 0;
            TimerManager.StopTimer(Attack);
            return;
        }
        // Heights are set to 0 so the arrival check compares positions on the ground plane only.
        m_point1.y = 0;
        m_point2 = m_vehicle.m_enemy.CatchedTrans.position;
        m_point2.y = 0;
        m_point3 = new Vector3(m_vehicle.m_enemy.CatchedTrans.position.x, 1, m_vehicle.m_enemy.CatchedTrans.position.z);
        RaycastHit hit;
        // The ray starts at height 1 and points in the flee direction. A hit closer than 1 unit
        // means the way back is blocked, so the enemy turns and fights.
        if (Physics.Raycast(m_point3, m_RaycastDircetion.normalized, out hit) && GameCommon.Instance.GetDistance(m_point3, hit.point) < 1.0f) {
            m_vehicle.m_enemy.SwitchToState(ActStateType.Idle);
            m_vehicle.m_enemy.CatchedTrans.LookAt(Player.Instance.CurHero.CatchedTrans);
            m_vehicle.Attack();
            TimerManager.StopTimer(Attack);
        } else if (GameCommon.Instance.GetDistance(m_point1, m_point2) <= 0.2f || (m_vehicle.m_enemy.CharacterNavMeshAgent.isActiveAndEnabled && m_vehicle.m_enemy.CharacterNavMeshAgent.remainingDistance == 0.0f)) {
            m_vehicle.m_enemy.SwitchToState(ActStateType.Idle);
            m_vehicle.m_enemy.CatchedTrans.LookAt(Player.Instance.CurHero.CatchedTrans);
            m_vehicle.Attack();
            TimerManager.StopTimer(Attack);
        } else {
            // Until arrival, the run order is issued again on every tick.
            m_vehicle.m_enemy.RunToPosition(m_moveTargetPos);
        }
    }

}

/*
 * Sends the enemy back home. Within 0.2 units of m_startPoint on the ground plane it frees the AI
 * and idles; otherwise it runs there. It acts once per call, so the caller invokes it again each
 * decision tick.
 */
using UnityEngine;

public class SteeringForLeave : Steering {
    private Vehicle m_vehicle;
    private Vector3 m_point1 = Vector3.zero;
    private Vector3 m_point2 = Vector3.zero;

    public SteeringForLeave(Vehicle vehicle) {
        m_vehicle = vehicle;
    }

    public override void Rest() {
        base.Rest();
    }

    public override void Behavior() {
        m_point1 = m_vehicle.m_enemy.CatchedTrans.position;
        m_point1.y = 0;
        m_point2 = m_vehicle.m_startPoint;
        m_point2.y = 0;
        if (GameCommon.Instance.GetDistance(m_point1, m_point2) < 0.2f) {
            m_vehicle.m_actionType = 0;
            m_vehicle.m_enemy.SwitchToState(ActStateType.Idle);
        } else {
            m_vehicle.m_enemy.RunToPosition(m_vehicle.m_startPoint);
        }
    }
}

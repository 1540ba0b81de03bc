/*
 * Idle behavior: it stops the enemy's nav agent and switches the enemy to the Idle state.
 */
using UnityEngine;

public class SteeringForIdle : Steering {
    private Vehicle m_vehicle;
    public SteeringForIdle(Vehicle vehicle) {
        m_vehicle = vehicle;
    }
    public override void Rest() {
        base.Rest();
        Timer = 0;
    }
    public override void Behavior() {
        m_vehicle.m_enemy.StopNavMeshAgent();
        m_vehicle.m_enemy.SwitchToState(ActStateType.Idle);
    }
}

/*
 * Base MonoBehaviour for the AI state that the controller and the steering objects share through
 * its public fields. m_actionType 0 means free. Start records the spawn point and the attack
 * distance of the monster's first skill, and skips both when m_enemy is null.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {
    public Enemy m_enemy;
    public Vector3 m_startPoint;
    public float m_attackDistance;
    public bool m_isContinuedAttack;
    public bool m_isAttack = false;

    public bool m_lastStateEnd;//上个状态结束
    public int m_actionType = 0;
    public Vector3 m_moveTargetPos = Vector3.zero;
    public bool m_isAttackEnd = true;

    protected void Start() {
        if (m_enemy != null) {
            m_startPoint = m_enemy.CatchedTrans.position;
            m_attackDistance = (TableManager.GetTableData((int)TableID.SkillTableID, m_enemy.MonsterTable.SkillID1) as SkillTable).AttackDistance;
        }
    }


    public virtual void SwitchToState(AIAcitonType type) {
    }

    /// <summary>
    /// 攻击 
    /// </summary>
    public virtual void Attack() {

    }
}

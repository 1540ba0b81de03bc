using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 敌人类，属性与技能来自怪物表，由AIColomotion驱动；死亡时掉落道具，死亡动作结束后通报死亡并回到对象池
/// </summary>
public class Enemy : CharacterBase
{
    public enum EnemyType
    {
        Boss = 2,
    }

    [HideInInspector]
    public AIColomotion aiColomotion;

    [HideInInspector]
    public EnemyTip m_enemyTip;

    private EnemysTable m_monsterTable;

    private SkillMgr m_skillMgr;

    /// <summary>
    /// The loaded skills among SkillID1..3, in table order.
    /// </summary>
    private List<int> m_skillIDs = new List<int>();

    public EnemysTable MonsterTable
    {
        get { return m_monsterTable; }
    }

    public EnemyType MonsterType
    {
        get { return (EnemyType)m_monsterTable.Type; }
    }

    public override CharacterType RoleType
    {
        get { return CharacterType.Enemy; }
    }

    public override void Init()
    {
        base.Init();

        m_attribute = new CharacterAttr(this);

        m_skillMgr = new SkillMgr(this);
    }

    public void SetResInfo(ModelResTable resInfo)
    {
        ModelResInfo = resInfo;
    }

    /// <summary>
    /// RoleID is the EnemysTable id. The first skill becomes the current one, because the AI reads
    /// its attack distance before the first attack.
    /// </summary>
    public override void ReInit()
    {
        base.ReInit();

        if (m_baseGo == null)
            return;

        base.tag = "Enemy";
        m_baseGo.tag = tag;

        playType = PlayType.Enemy;

        m_monsterTable = TableManager.GetTableData((int)TableID.EnemysTableID, RoleID) as EnemysTable;
        m_baseGo.transform.localScale = new Vector3(m_monsterTable.XScale, m_monsterTable.YScale, m_monsterTable.ZScale);

        m_characterNavMeshObstacle = CatchedGo.GetComponent<NavMeshObstacle>();
        if (m_characterNavMeshObstacle == null)
        {
            m_characterNavMeshObstacle = CatchedGo.AddComponent<NavMeshObstacle>();
        }
        m_characterNavMeshObstacle.carving = true;
        m_characterNavMeshObstacle.enabled = false;

        SetAttr();

        m_skillIDs.Clear();
        foreach (int id in new int[] { m_monsterTable.SkillID1, m_monsterTable.SkillID2, m_monsterTable.SkillID3 })
        {
            if (id > 0 && !m_skillIDs.Contains(id))
            {
                m_skillIDs.Add(id);
            }
        }
        m_skillMgr.SetSkillListByNotify(m_skillIDs);
        m_skillIDs.RemoveAll(id => !m_skillList.ContainsKey(id));
        CurrentSkill = m_skillList[m_skillIDs[0]];
        CurrentSkillID = CurrentSkill.SkillID;

        aiColomotion = CatchedGo.GetComponent<AIColomotion>();
        if (aiColomotion == null)
        {
            aiColomotion = CatchedGo.AddComponent<AIColomotion>();
        }
        aiColomotion.m_enemy = this;

        InitBloodUI();
    }

    /// <summary>
    /// A pooled enemy comes back with full health and its AI on.
    /// </summary>
    public override void Spawn()
    {
        SetAttr();
        Dead = false;
        base.Spawn();
        aiColomotion.enabled = true;
        Hud.ReInit();
    }

    //按怪物表设置属性
    private void SetAttr()
    {
        m_attribute.CharacterName = m_monsterTable.Name;
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_JOB, 0);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, m_monsterTable.HPValue);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX, m_monsterTable.HPValue);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, 0);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_SHIELD, m_monsterTable.RestatsShield);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK, m_monsterTable.Attack);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, m_monsterTable.Defense);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT, m_monsterTable.Crit);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_TIMES, m_monsterTable.CritMultiple);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_DEFENSE, m_monsterTable.CritRes);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC, 0);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HIT_DEF, 0);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MOVESPEED, m_monsterTable.MoveSpeed);
    }

    /// <summary>
    /// Picks the next skill at random while not attacking, so the AI measures the distance of the
    /// skill it will use. CurrentSkillID follows it: damage reads the attacker's skill level by it.
    /// </summary>
    public int ComputeAttackID()
    {
        if (CurrentStateType != ActStateType.Attack)
        {
            CurrentSkill = m_skillList[m_skillIDs[Random.Range(0, m_skillIDs.Count)]];
            CurrentSkillID = CurrentSkill.SkillID;
        }
        return CurrentSkillID;
    }

    /// <summary>
    /// Idle enemies stand as obstacles; running needs the agent back.
    /// </summary>
    public override bool RunToPosition(Vector3 target)
    {
        OpenNavMeshAgent();

        return base.RunToPosition(target);
    }

    protected override bool CanSwitchState(ActStateType newState)
    {
        if (m_enemyStateTransitionNet[(int)CurrentStateType, (int)newState] == 0)
        {
            return false;
        }
        if (newState == ActStateType.Run)
        {
            return BufferMgr.CheckStateCanMove();
        }
        if (newState == ActStateType.BeHit)
        {
            return BufferMgr.CheckCanDoBehit();
        }
        return true;
    }

    public override bool BeHit(BulletAttr attr, Vector3 pos, float height, Vector3 bulletDir, CharacterBase attacker)
    {
        AttackCharacter = attacker;

        Hud.ShowUI();

        return base.BeHit(attr, pos, height, bulletDir, attacker);
    }

    /// <summary>
    /// Runs once per life: a kill of the remaining enemies (GameCoreController.AllEnemyDead) also
    /// reaches enemies that are already dying.
    /// </summary>
    public override void Deading()
    {
        if (Dead)
            return;

        base.Deading();

        aiColomotion.enabled = false;
        if (m_enemyTip != null)
        {
            m_enemyTip.gameObject.SetActive(false);
        }

        DropProps();
    }

    //掉落：每个掉落槽按万分比几率掉落一次掉落组
    private void DropProps()
    {
        foreach (EnemysTable.dropOut drop in m_monsterTable.DropOut)
        {
            if (drop == null || drop.id <= 0 || Random.Range(1, 10001) > drop.rate)
                continue;

            List<DropManager.DropItem> items = DropManager.Instance.GetDrop(drop.id);
            if (items == null)
                continue;

            foreach (DropManager.DropItem item in items)
            {
                PropType type = (PropType)item.ID;
                if (!BattlePropManager.Instance.PropList.ContainsKey(type))
                    continue;

                BattleProp prop = BattlePropManager.Instance.Pop(type);
                prop.Num = item.Num;
                prop.PropTableData = TableManager.GetTableData((int)TableID.PropTableID, item.ID) as PropTable;
                prop.type = m_monsterTable.Type;
                prop.transform.position = CatchedTrans.position + new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
                prop.Init();
            }
        }
    }

    public override void DieFinish()
    {
        base.DieFinish();

        StartCoroutine(WaitFrameDeadNotify());
    }

    /// <summary>
    /// The death is reported a frame after the death clip, outside any other enemy's death
    /// handling, so the trigger chain that ends the level runs once.
    /// </summary>
    private IEnumerator WaitFrameDeadNotify()
    {
        yield return 0;
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_MONSTER_DEAD, Pid);
        Singleton<CharacterPoolMgr>.Instance.Recycle(this);
    }
}

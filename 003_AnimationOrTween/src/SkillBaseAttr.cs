/*
 * Holds one skill's id, level, enabled flag and combat power, backed by a SkillTable row. The row
 * comes from the skill table, or is built from the mecha skill table when no skill row exists or
 * the row has isChangeSkill set to 1. An instance starts either from a bare skill id with default
 * values or from a stored heroSkillBaseAttr record. After that, level and enabled state change
 * through Upgrade and SkillEnableStates, and each path ends in CalcFighting so SkillFighting stays
 * in step.
 */
using UnityEngine;
using Cmd;

public class SkillBaseAttr
{
    private int m_skillID;
    private int m_skillLevel;
    private bool m_isEnable;
    private int m_fighting;
 
    private SkillTable m_skillTable;

	/// <summary>
	/// Starts at level 1. Enabled state and fighting are only computed when some table row was
	/// found; otherwise the skill stays disabled with fighting 0.
	/// </summary>
	public SkillBaseAttr (int skillId)
    {
        m_skillID = skillId;
        m_skillLevel = 1;
        m_skillTable = TableManager.GetTableData((int)TableID.SkillTableID, m_skillID) as SkillTable;
        
        if (null == m_skillTable || m_skillTable.isChangeSkill == 1)
        {
            var mechaSkillTable = TableManager.GetTableData((int)TableID.MechaSkillTableID, m_skillID) as MechaSkillTable;
            if (null != mechaSkillTable)
            {
                Mecha2SkillTable(mechaSkillTable);
            }
        }

        if (null != m_skillTable)
        {
            initEnableStaus();
            CalcFighting();
        }
	}

    /// <summary>
    /// Restores id, level and enabled flag from a stored record instead of deriving them from the
    /// hero's level.
    /// </summary>
    public SkillBaseAttr(Cmd.heroSkillBaseAttr heroSkillAttrPro)
    {
        UpdateSkillBaseAttr(heroSkillAttrPro);
    }

    //property
    public int SkillID { get { return m_skillID; } }

    public int SkillLevel { get { return m_skillLevel; } }
    
    public bool IsEnable { get { return m_isEnable; } }

    public int SkillFighting { get { return m_fighting; } }

    public SkillTable SkillTable { get { return m_skillTable; } }

    /// <summary>
    /// Returns false and changes nothing when IsCanUpgrade rejects the upgrade. Otherwise it raises
    /// the level by one, recomputes fighting, then has the player recalculate attributes for the
    /// skill's class.
    /// </summary>
    public bool Upgrade()
    {
        if (IsCanUpgrade())
        {
            m_skillLevel++;

            CalcFighting();

            Player.Instance.CalculateCharacterAttr(m_skillTable.CharClass);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a SkillTable in memory from a mecha skill row. UpFighting is set to 0, so a mecha
    /// skill's fighting stays at its base value at every level, and BulletIdNo gets five zeroed
    /// slots.
    /// </summary>
    private void Mecha2SkillTable(MechaSkillTable mst)
    {
        m_skillTable = new SkillTable();
        m_skillTable.SkillID = mst.MechaSkillID;
        m_skillTable.CharClass = mst.MechaSkillJob;
        m_skillTable.CoolTime = mst.MechaCoolTime;
        m_skillTable.OpenLevel = mst.MechaOpenLevel;
        m_skillTable.CostType = mst.MechaConsumeType;
        m_skillTable.CostValue = mst.MechaConsumeCount;
        m_skillTable.BulletIdNo = new int[5];
        m_skillTable.name = mst.MechaSkillName;
        m_skillTable.description = mst.MechaSkillDes;
        m_skillTable.normal_icon_id = mst.MechaSkillIcon;
        m_skillTable.BaseFighting = mst.MechaBaseFighting;

        m_skillTable.CameraID = mst.CameraID;
        m_skillTable.UpFighting = 0;
        m_skillTable.SkillType = mst.MechaSkillType;
        m_skillTable.IsHideModel = 0;

        m_skillTable.AttackDistance = 0;

    }

    /// <summary>
    /// Overwrites id, level and enabled flag from the record and reloads the table row, using the
    /// same mecha fallback rule as the id constructor.
    /// </summary>
    public void UpdateSkillBaseAttr(Cmd.heroSkillBaseAttr heroSkillAttrPro)
    {
        m_skillID = heroSkillAttrPro.skillId;
        m_skillLevel = heroSkillAttrPro.skillLevel;
        m_isEnable = heroSkillAttrPro.isEnable;    
        m_skillTable = TableManager.GetTableData((int)TableID.SkillTableID, m_skillID) as SkillTable;
        if (null == m_skillTable || m_skillTable.isChangeSkill == 1)
        {
            var tableMecha = TableManager.GetTableData((int)TableID.MechaSkillTableID, m_skillID) as MechaSkillTable;
            Mecha2SkillTable(tableMecha);
        }

        CalcFighting();
    }

    /// <summary>
    /// The level compared here is fixed at 1, so only a Berserker-class skill whose OpenLevel is 1
    /// or lower starts enabled; every other skill starts disabled.
    /// </summary>
    private void initEnableStaus()
    {
        if (null == m_skillTable)
        {
            m_isEnable = false;
        }
        else
        {
            int LEVEL = 1;
            if (m_skillTable.CharClass == (int)GameDefine.JOB.Berserker)
            {
                if (LEVEL >= m_skillTable.OpenLevel)
                {
                    m_isEnable = true;
                }
                else
                {
                    m_isEnable = false;
                }
            }
            else
            {
                m_isEnable = false;
            }
        }
    }

    /// <summary>
    /// The skill is enabled exactly when the owning hero's level has reached OpenLevel; for
    /// example, hero level 10 with OpenLevel 10 enables it.
    /// </summary>
    public void SkillEnableStates()
    {
        Hero hero = Player.Instance.GetSpecificHero(m_skillTable.CharClass);
        if (hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL) >= m_skillTable.OpenLevel )
        {
            m_isEnable = true;
        }
        else
        {
            m_isEnable = false;
        }

        CalcFighting();
    }

    //public
    public bool IsMaxLevel()
    {
        return m_skillLevel >= 50;
    }

    /// <summary>
    /// All four conditions must hold: hero level strictly above skill level (hero 10 with skill 10
    /// gives false), skill level below 50, skill enabled, and skill not passive.
    /// </summary>
    public bool IsCanUpgrade()
    {
        Hero hero = Player.Instance.GetSpecificHero(m_skillTable.CharClass);

        int level = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL);

        return (level > m_skillLevel) && !IsMaxLevel() && IsEnable && m_skillTable.SkillType != (int)SkillType.Passive;
    }

    /// <summary>
    /// Adds one UpFighting per level above 1 to the base; for example, base 100 with UpFighting 20
    /// at level 3 gives 100 + 20 * 2 = 140.
    /// </summary>
    private void CalcFighting()
    {
        m_fighting = m_skillTable.BaseFighting + m_skillTable.UpFighting * (m_skillLevel - 1);
    }
    public int MAX_DEFAULT_HERO { get; set; }
}

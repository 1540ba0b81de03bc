/*
 * Keeps one character's Skill objects in several id-keyed dictionaries. m_skillList is what the
 * character uses, m_skillMap and m_equipSkill group skills for cooldown resets, m_screenSkill and
 * m_shapeSkill hold single special skills, and m_totalSkillDict caches built skills. Each Skill is
 * built from a SkillAttr loaded through ResourceMgr and then given its SkillTable or
 * MechaSkillTable row. SetSkillListByNotify rebuilds the lists, and the Replace methods swap one
 * id for another, reusing the cached Skill when m_totalSkillDict already holds it. When the
 * character is the current hero, AttackBtnMgr.SetSkill is called after the lists change.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;
/// <summary>
/// Logic Skill
/// </summary>
public class SkillMgr 
{
    private CharacterBase m_character;


    /// <summary>
    /// Starts as the dictionary returned by the character's GetSkillList and is then cleared and
    /// refilled here.
    /// </summary>
    public Dictionary<int, Skill> m_skillList = new Dictionary<int, Skill>();

    public Dictionary<int, Skill> m_equipSkill = new Dictionary<int, Skill>();

    public Dictionary<int, Skill> m_skillMap = new Dictionary<int, Skill>();

    /// <summary>
    /// SetSkillListByNotify never clears this cache, so skills built for earlier lists stay
    /// available to ReplaceAttackSkill and ReplaceSkillMap.
    /// </summary>
    public Dictionary<int, Skill> m_totalSkillDict = new Dictionary<int, Skill>();

    public Skill m_screenSkill;

    public Skill m_shapeSkill;

    public Skill m_attackNormal;

    public SkillMgr(CharacterBase character)
    {
        m_character = character;
        m_skillList = m_character.GetSkillList();
    }

    /// <summary>
    /// A null list leaves the cleared dictionaries empty. The button refresh is skipped when there
    /// is no current hero or when this character is another role.
    /// </summary>
    public void SetSkillListByNotify(List<int> list)
    {
        m_skillList.Clear();
        m_equipSkill.Clear();
        m_skillMap.Clear();
        m_shapeSkill = null;
        m_screenSkill = null;

        if (list != null)
        {
            SetSkillList(list);
            if (Player.Instance.CurHero == null)
                return;
            if (m_character.RoleID == Player.Instance.CurHero.RoleID)            
                AttackBtnMgr.SetSkill();
        }
    }

    private void SetSkillList(List<int> sets)
    {
        // The three normal-attack ids follow a base of RoleID*1000 + 6100000, and the
        // pre-increment skips the base itself, so RoleID 5 gives 6105001, 6105002 and 6105003. Ids
        // with no config are skipped, and these skills go only into m_skillList.
        int normalStart = m_character.RoleID * 1000 + 6100000;
        int[] ids =
        {
            ++normalStart, ++normalStart, ++normalStart
        };
        foreach (var tempid in ids)
        {
            SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, tempid) as SkillAttr;
            if (tempAttr != null)
            {
                Skill skill = new Skill(tempAttr, m_character.CatchedGo);
                if (!m_skillList.ContainsKey(tempid))
                    m_skillList.Add(tempid, skill);
                else
                    m_skillList[tempid] = skill;
                skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, tempid) as SkillTable;
            }
        }
        foreach (int id in sets)
        {
            SkillAttr skillAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, id) as SkillAttr;
            if (skillAttr != null)
            {
                Skill skill = new Skill(skillAttr, m_character.CatchedGo);
                if (!m_skillList.ContainsKey(id))
                    m_skillList.Add(id, skill);
                else
                    m_skillList[id] = skill;
                // The caller cleared m_skillMap, so a repeated id in sets makes Add throw;
                // m_totalSkillDict uses the indexer and keeps the latest skill.
                m_skillMap.Add(skill.SkillID,skill);
                m_totalSkillDict[skill.SkillID] = skill;
                skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, id) as SkillTable;
            }
        }
    }

    /// <summary>
    /// Only skills in m_skillMap, m_equipSkill and the screen and shape slots are made ready; other
    /// entries in m_skillList, such as the normal attacks, keep their cooldown.
    /// </summary>
    public void Reset()
    {
        foreach (var t in m_skillMap)
        {
            t.Value.CoolDownImmediately();
        }

        foreach (var t in m_equipSkill)
        {
            t.Value.CoolDownImmediately();
        }

        if (m_screenSkill != null)
        {
            m_screenSkill.CoolDownImmediately();
        }

        if (m_shapeSkill != null)
        {
            m_shapeSkill.CoolDownImmediately();
        }
    }

    /// <summary>
    /// skillID1 leaves m_skillList and skillID2 takes its place, reusing the cached Skill when one
    /// exists; a newly built skill is also cached. m_skillMap is not touched, and if skillID2's
    /// config fails to load, nothing changes.
    /// </summary>
    public void ReplaceAttackSkill(int skillID1, int skillID2)
    {
        if(m_totalSkillDict.ContainsKey(skillID2))
        {
            var sk = m_totalSkillDict[skillID2];
            if (m_skillList.ContainsKey(skillID1))
                m_skillList.Remove(skillID1);
            if (m_skillList.ContainsKey(skillID2))
                m_skillList[skillID2] = sk;
            else
                m_skillList.Add(skillID2, sk);
        }
        else
        {
            SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID2) as SkillAttr;
            if (tempAttr != null)
            {
                Skill skill = new Skill(tempAttr, m_character.CatchedGo);
                if (m_skillList.ContainsKey(skillID1))
                    m_skillList.Remove(skillID1);
                if (m_skillList.ContainsKey(skillID2))
                    m_skillList[skillID2] = skill;
                else
                    m_skillList.Add(skillID2, skill);

                if(m_totalSkillDict.ContainsKey(skillID2))
                    m_totalSkillDict[skillID2] = skill;
                else
                    m_totalSkillDict.Add(skillID2, skill);
                skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID2) as SkillTable;
            }
        }
    }

    /// <summary>
    /// Adds or replaces the skill only in m_skillMap, leaving m_skillList and the cache unchanged.
    /// </summary>
    public void SetskillMap(int skillID)
    {
        SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID) as SkillAttr;
        if (tempAttr != null)
        {
            Skill skill = new Skill(tempAttr, m_character.CatchedGo);
            skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID) as SkillTable;
            if (!m_skillMap.ContainsKey(skillID))
                m_skillMap.Add(skillID, skill);
            else
                m_skillMap[skillID] = skill;
        }
    }

    public void ReplaceSkillMap(int skillID1, int skillID2)
    {
        if (m_totalSkillDict.ContainsKey(skillID2))
        {
            var sk = m_totalSkillDict[skillID2];
            if (m_skillList.ContainsKey(skillID1))
                m_skillList.Remove(skillID1);
            if (m_skillMap.ContainsKey(skillID1))
                m_skillMap.Remove(skillID1);            
            if (m_skillList.ContainsKey(skillID2))
                m_skillList[skillID2] = sk;
            else
                m_skillList.Add(skillID2, sk);
            
            if (m_skillMap.ContainsKey(skillID2))
                m_skillMap[skillID2] = sk;
            else
                m_skillMap.Add(skillID2, sk);
        }
        else
        {
            SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID2) as SkillAttr;
            if (tempAttr != null)
            {
                Skill skill = new Skill(tempAttr, m_character.CatchedGo);

                // When a new skill is built, skillID1 is removed from m_skillMap only if it is
                // also in m_skillList.
                if (m_skillList.ContainsKey(skillID1))
                {
                    m_skillMap.Remove(skillID1);
                    m_skillList.Remove(skillID1);
                }
                if (m_skillMap.ContainsKey(skillID2))
                    m_skillMap[skillID2] = skill;
                else
                    m_skillMap.Add(skillID2, skill);

                if (m_skillList.ContainsKey(skillID2))
                    m_skillList[skillID2] = skill;
                else
                    m_skillList.Add(skillID2, skill);

                if(m_totalSkillDict.ContainsKey(skillID2))
                    m_totalSkillDict[skillID2] = skill;
                else
                    m_totalSkillDict.Add(skillID2, skill);
                skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID2) as SkillTable;
            }
        }
        // Unlike SetSkillListByNotify, this reads CurHero without a null check, so a current hero
        // must exist.
        if(m_character.RoleID == Player.Instance.CurHero.RoleID)
            AttackBtnMgr.SetSkill();
    }

    /// <summary>
    /// The MechaSkillTable makes the Skill take its cooldown from MechaCoolTime; the shape skill is
    /// not stored in m_totalSkillDict.
    /// </summary>
    public void SetshapeSkill(int skillID)
    {
        SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID) as SkillAttr;
        if (tempAttr != null)
        {
            Skill skill = new Skill(tempAttr, m_character.CatchedGo);
            if (!m_skillList.ContainsKey(skillID))
                m_skillList.Add(skillID, skill);
            else 
                m_skillList[skillID] = skill;
            skill.mechaSkillTable = TableManager.GetTableData((int)TableID.MechaSkillTableID, skillID) as MechaSkillTable;
            m_shapeSkill = skill;
        }
    }

    /// <summary>
    /// shapeSkill must carry a MechaSkillTable. Those of its three replacement ids found in the
    /// cache are made ready at once, and the rest are ignored.
    /// </summary>
    public void EndShapeSkillTime(Skill shapeSkill)
    {
        var mechaSkillIDList = new List<int>();
        mechaSkillIDList.Add(shapeSkill.mechaSkillTable.MechaRepleaceSkillID4);
        mechaSkillIDList.Add(shapeSkill.mechaSkillTable.MechaRepleaceSkillID5);
        mechaSkillIDList.Add(shapeSkill.mechaSkillTable.MechaRepleaceSkillID6);

        for (int i = 0, len = mechaSkillIDList.Count; i < len; ++i)
        {
            if (m_totalSkillDict.ContainsKey(mechaSkillIDList[i]))
            {
                    m_totalSkillDict[mechaSkillIDList[i]].CoolDownImmediately();
            }
        }
    }

    public void ReplaceShapeSkill(int skillID1, int skillID2)
    {
        SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID2) as SkillAttr;
        if (tempAttr != null)
        {
            Skill skill = new Skill(tempAttr, m_character.CatchedGo);
            // Add throws if skillID2 is already in m_skillList, unless it equals skillID1, which
            // was just removed.
            if (m_skillList.ContainsKey(skillID1))
            {
                m_skillList.Remove(skillID1);
                m_skillList.Add(skillID2, skill);
            }
            else
            {
                m_skillList.Add(skillID2, skill);
            }
            skill.mechaSkillTable = TableManager.GetTableData((int)TableID.MechaSkillTableID, skillID2) as MechaSkillTable;
            m_shapeSkill = skill;        
        }
    }

    //设置屏幕点击技能
    public void SetScreenSkill(int skillID)
    {
        // Clearing first means a missing config leaves no screen skill rather than the old one.
        m_screenSkill = null;
        SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID) as SkillAttr;
        if (tempAttr != null)
        {
            Skill skill = new Skill(tempAttr, m_character.CatchedGo);
            if (!m_skillList.ContainsKey(skillID))
                m_skillList.Add(skillID, skill);
            else
                m_skillList[skillID] = skill;
            skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID) as SkillTable;
            m_screenSkill = skill;      
        }
    }

    public void ReplaceScreenSkill(int skillID1, int skillID2)
    {
        // Here a missing config leaves the previous screen skill in place, and as in
        // ReplaceShapeSkill, the Add calls throw if skillID2 is already listed.
        SkillAttr tempAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillID2) as SkillAttr;
        if (tempAttr != null)
        {
            Skill skill = new Skill(tempAttr, m_character.CatchedGo);                      
            if(m_skillList.ContainsKey(skillID1))
            {
                m_skillList.Remove(skillID1);
                m_skillList.Add(skillID2, skill);
            }
            else
            {
                m_skillList.Add(skillID2, skill);
            }
            skill.skillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID2) as SkillTable;
            m_screenSkill = skill;
        }
    }
}

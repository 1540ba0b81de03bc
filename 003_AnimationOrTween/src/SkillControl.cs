/*
 * Keeps every hero job's skills in a map from job id to a list of SkillBaseAttr, reached through a
 * lazily created singleton. Init must run first: it subscribes to the character level-up message
 * and loads the saved list, or builds defaults from the role skill table. It then hands skill ids
 * to each hero's skill manager and broadcasts whether any skill can be upgraded. Level-ups and
 * upgrades both end by saving the whole map under the same key and rebroadcasting that flag, and
 * OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class SkillControl
{
    private static SkillControl m_self;

    private SkillUpgradeWin m_view;

    /// <summary>
    /// List order within each job matters: indices 0 to 2 are the normal skills, 3 is the shape
    /// skill and 4 is the screen skill, as SetAllHeroSkill reads them.
    /// </summary>
    private Dictionary<int, List<SkillBaseAttr>> m_playerSkillInfo = new Dictionary<int, List<SkillBaseAttr>>();

    public SkillControl()
    {
    }

    /// <summary>
    /// Optional upgrade window; when it is unset, upgrades still save and rebroadcast but no view
    /// is refreshed.
    /// </summary>
    public SkillUpgradeWin View { set { m_view = value; } }

    public static SkillControl Instance
    {
        get
        {
            if (m_self == null)
            {
                m_self = new SkillControl();
            }
            return m_self;
        }
    }

    //property
    public Dictionary<int, List<SkillBaseAttr>> PlayerSkillInfo { get { return m_playerSkillInfo; } }

    //public
    public void Init()
    {
        MonitorAgreement();
        GetSkillListByNotify(XmlConvert<playerSkillInfo>.GetData("PlayerOwnSkillListID"));
        //set all hero's skill 
        SetAllHeroSkill();
        CheckNew();
    }

    /// <summary>
    /// Scans jobs 1 to 5 and the first four skills of each, stopping at the first skill that can be
    /// upgraded. The flag is broadcast whether it ends up true or false.
    /// </summary>
    public void CheckNew()
    {
        bool hasNews = false;
        for (int i = 1; i <= 5; i++)
        {
            List<SkillBaseAttr> skills = GetHeroSkill(i);
            int count = 4;
            for (int j = 0; j < count; j++)
            {
                if (skills[j].IsCanUpgrade())
                {                  
                    hasNews = true;
                    break;
                }
            }
            if (hasNews)
            {
                break;
            }
        }
        Messenger.Broadcast<WindowType, bool>((uint)MessageID.MSG_UPDATE_SYSTEM_STATE, WindowType.SkillUpgradeWindow, hasNews);//发消息标识 有新进阶
    }

    public void OnDestroy()
    {
        RemoveMonitorAgreement();
    }

    public void MonitorAgreement()
    {
        Messenger.AddListener<int>((uint)MessageID.MSG_CHARACTER_UPGRADE_LEVEL, UpdateSkills, true, 8u);//技能更新
    }

    public void RemoveMonitorAgreement()
    {
        Messenger.RemoveListener<int>((uint)MessageID.MSG_CHARACTER_UPGRADE_LEVEL, UpdateSkills);
    }

    /// <summary>
    /// With a saved record, each job's skills are rebuilt from their stored state and appended to
    /// that job's list; nothing already in the map is cleared. With no record, every role skill
    /// table row yields default skills keyed by the row key. That result is saved at once, so later
    /// loads take the first branch.
    /// </summary>
    public void GetSkillListByNotify(playerSkillInfo playerSkillInfo)
    {
        if(null != playerSkillInfo)
        {
            for (int i = 0, count = playerSkillInfo.playerSkillList.Count; i < count; i++)
            {
                if (!m_playerSkillInfo.ContainsKey(playerSkillInfo.playerSkillList[i].jobID))
                {
                    List<SkillBaseAttr> skillBaseAttr = new List<SkillBaseAttr>();
                    m_playerSkillInfo.Add(playerSkillInfo.playerSkillList[i].jobID, skillBaseAttr);
                }

                heroJobSkillInfo heroJobSkillInfo = playerSkillInfo.playerSkillList[i];
                RoleskillTable table = TableManager.GetTableData((int)TableID.RoleskillTableID, heroJobSkillInfo.jobID) as RoleskillTable;
                for (int j = 0, count1 = heroJobSkillInfo.heroSkillBaseList.Count; j < count1; j++)
                {
                    heroSkillBaseAttr heroSkillAttr = heroJobSkillInfo.heroSkillBaseList[j];
                    bool inTable = false;
                    inTable = true;
                    if (inTable)
                    {
                        SkillBaseAttr skillBaseAttr = new SkillBaseAttr(heroSkillAttr);
                        m_playerSkillInfo[heroJobSkillInfo.jobID].Add(skillBaseAttr);
                    }
                }
            }
        }
        else
        {
            //初始化角色技能列表
            TableDataDict dicts = TableManager.GetTable((int)TableID.RoleskillTableID);
            foreach (var info in dicts.TableDatas)
            {
                
                if (!m_playerSkillInfo.ContainsKey(info.Key))
                {
                    List<SkillBaseAttr> skillBaseAttr = new List<SkillBaseAttr>();
                    m_playerSkillInfo.Add(info.Key, skillBaseAttr);
                }

                RoleskillTable table = (RoleskillTable)info.Value;
                for (int j = 0, count1 = table.roleSkillID.Length; j < count1; j++)
                {
                    SkillBaseAttr skillBaseAttr = new SkillBaseAttr(table.roleSkillID[j]);
                    m_playerSkillInfo[info.Key].Add(skillBaseAttr);
                }
            }

            SaveSkillData();
        }
    }

    public List<SkillBaseAttr> GetHeroSkill(Hero hero)
    {
        return GetHeroSkill(hero.JobID);
    }

    public List<SkillBaseAttr> GetHeroSkill(int jobID)
    {
        if (m_playerSkillInfo.ContainsKey(jobID))
        {
            return m_playerSkillInfo[jobID];
        }
        return null;
    }

    /// <summary>
    /// Builds a throwaway SkillBaseAttr only to find the skill's class from its table row. It then
    /// returns the stored instance with the same id from that job's list, or null if the id has no
    /// row or is not in the list.
    /// </summary>
    public SkillBaseAttr GetSkillById(int skillId)
    {
        SkillBaseAttr sb = new SkillBaseAttr(skillId);
        if (sb.SkillTable == null)
        {
            return null;
        }
        int jobId = sb.SkillTable.CharClass;

        List<SkillBaseAttr> skillBaseAttrs = new List<SkillBaseAttr>();
        if (m_playerSkillInfo.TryGetValue(jobId, out skillBaseAttrs))
        {
            for (int i = 0, count = skillBaseAttrs.Count; i < count; ++i)
            {
                if (skillBaseAttrs[i].SkillID == skillId)
                {
                    return m_playerSkillInfo[jobId][i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Runs on a job's level-up message. It re-evaluates enabled state for the job's first four
    /// skills against the new hero level, then saves and rebroadcasts the upgrade flag.
    /// </summary>
    public void UpdateSkills(int jobID)
    {
        List<SkillBaseAttr> skills = GetHeroSkill(jobID);
        int count = 4;
        for (int i = 0; i < count; i++)
        {
            skills[i].SkillEnableStates();
        }
        SaveSkillData();
        CheckNew();
    }

    /// <summary>
    /// Finds the stored instance for the id and passes it to the other overload.
    /// </summary>
    public bool UpgradeSkill(int skillId)
    {
        SkillBaseAttr sb = GetSkillById(skillId);
        UpgradeSkill(sb);
        return true;
    }

    /// <summary>
    /// Upgrade may refuse the change, but the view refresh, the flag check and the save run in
    /// every case.
    /// </summary>
    public bool UpgradeSkill(SkillBaseAttr skillBaseAttr)
    {
        skillBaseAttr.Upgrade();

        if (m_view)
        {
            m_view.UpdateButton();
            m_view.UpdateSkillViews();
        }

        CheckNew();

        SaveSkillData();
        return true;
    }

    /// <summary>
    /// Requires a list of at least five skills for every job from 1 to MAX_HERO_COUNT.
    /// </summary>
    public void SetAllHeroSkill()
    {
        for (int i = 1; i <= Player.MAX_HERO_COUNT; i++)
        {
            List<int> skills = new List<int>();
            skills.Add(m_playerSkillInfo[i][0].SkillID);
            skills.Add(m_playerSkillInfo[i][1].SkillID);
            skills.Add(m_playerSkillInfo[i][2].SkillID);
            
            Hero hero = Player.Instance.GetSpecificHero(i);
            hero.HeroSkillMgr.SetSkillListByNotify(skills);
            
            hero.HeroSkillMgr.SetshapeSkill(m_playerSkillInfo[i][3].SkillID);
            hero.HeroSkillMgr.SetScreenSkill(m_playerSkillInfo[i][4].SkillID);
        }
    }

    /// <summary>
    /// Applies the same index mapping as SetAllHeroSkill, for one job only.
    /// </summary>
    public void SetSingleHeroSkill(int jobID)
    {
        List<int> skills = new List<int>();
        skills.Add(m_playerSkillInfo[jobID][0].SkillID);
        skills.Add(m_playerSkillInfo[jobID][1].SkillID);
        skills.Add(m_playerSkillInfo[jobID][2].SkillID);

        Hero hero = Player.Instance.GetSpecificHero(jobID);
        hero.HeroSkillMgr.SetSkillListByNotify(skills);
        hero.HeroSkillMgr.SetshapeSkill(m_playerSkillInfo[jobID][3].SkillID);
        hero.HeroSkillMgr.SetScreenSkill(m_playerSkillInfo[jobID][4].SkillID);
    }

    public int GetSkillFightingByHero(Hero hero)
    {
		int jobOD = hero.JobID;
		return GetSkillFightingByHero (jobOD);
    }

    /// <summary>
    /// Sums the fighting of enabled skills only; for example, enabled skills at 100 and 150 plus a
    /// disabled one at 80 give 250. Returns -1 for an unknown job.
    /// </summary>
    public int GetSkillFightingByHero(int jobID)
    {
		if (m_playerSkillInfo.ContainsKey(jobID))
		{
			int fighting = 0;
			for (int i = 0, count = m_playerSkillInfo[jobID].Count; i < count; i++)
			{
				SkillBaseAttr sba = m_playerSkillInfo[jobID][i];
				if (sba.IsEnable)
				{
					fighting += sba.SkillFighting;
				}
			}
			return fighting;
		}

		return -1;
    }

    /// <summary>
    /// Writes jobs as 1 through the map's count, so the map's keys must run from 1 without gaps.
    /// Each skill stores only its enabled flag, id and level.
    /// </summary>
    public void SaveSkillData()
    {
        playerSkillInfo playerSkillInfo = new playerSkillInfo();
        for (int i = 0, count = m_playerSkillInfo.Count; i < count; i++)
        {
            int job = i + 1;
            heroJobSkillInfo heroJobSkillInfo = new heroJobSkillInfo();
            heroJobSkillInfo.jobID = job;

            for (int j = 0; j < m_playerSkillInfo[job].Count; j++)
            {
                heroSkillBaseAttr heroSkillAttr = new heroSkillBaseAttr();
                heroSkillAttr.isEnable = m_playerSkillInfo[job][j].IsEnable;
                heroSkillAttr.skillId = m_playerSkillInfo[job][j].SkillID;
                heroSkillAttr.skillLevel = m_playerSkillInfo[job][j].SkillLevel;

                heroJobSkillInfo.heroSkillBaseList.Add(heroSkillAttr);
            }
            playerSkillInfo.playerSkillList.Add(heroJobSkillInfo);
        }

        XmlConvert<playerSkillInfo>.SaveData(playerSkillInfo, "PlayerOwnSkillListID");
    }
}

/*
 * Holds the single player record: heroes keyed by job 1 to MAX_HERO_COUNT, a battle lineup keyed
 * by sequence slot, VIP level, stamina values and the main-city avatar. Init clears both maps and
 * builds every hero; CreateCharacter then picks the current hero and runs InitWhenLogin, which
 * loads saved data, fills each hero's attributes from the property table, and sets the stamina cap
 * and fighting total. Most state changes end in SavePlayerData, which writes a full snapshot under
 * the same key InitWhenLogin reads, so heroes 1 to MAX_HERO_COUNT must exist before any save. The
 * lineup-switching methods swap the active hero in battle, carrying over position, auto-fight
 * state and camera mount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cmd;

/// <summary>
/// 玩家单例类
/// </summary>
public class Player
{
    #region 自定义参数
    /// <summary>
    /// 玩家最多英雄个数
    /// </summary>
    public const int MAX_HERO_COUNT = 5;
    /// <summary>
    /// 默认激活的英雄数量
    /// </summary>
    public const int MAX_DEFAULT_HERO = 5;
    /// <summary>
    /// Type values that make IsInfighting return true; any type not listed here returns false.
    /// </summary>
    public int[] HeroType = new int[] { 1, 2, 5, 11, 12, 15 };//战斗
    /// <summary>
    /// 职业基时英雄属性，当前固定为角色基本ID+职业ID
    /// </summary>
    public const int HERO_BASE_ATTR = 100;
    /// <summary>
    /// 英雄等级上限
    /// </summary>
    public const int HERO_MAX_LEVEL = 50;
    #endregion
    public bool IsJoinMainWindow = false;

    #region 玩家数据
    /// <summary>
    /// 英雄当前等级的奖励
    /// </summary>
    public Dictionary<int, int> LevelGetProps = new Dictionary<int, int>();
    /// <summary>
    /// 玩家英雄信息
    /// </summary>
    private Dictionary<int, Hero> m_heroInfo = new Dictionary<int, Hero>();
    /// <summary>
    /// 玩家英雄信息满足战斗顺序
    /// </summary>
    private Dictionary<int, Hero> m_heroBattleSequence = new Dictionary<int, Hero>();
    /// <summary>
    /// 玩家当前VIP等级
    /// </summary>
    private int m_vipLevel = 0;
    /// <summary>
    /// 玩家最大体力值
    /// </summary>
    private int m_maxStamina = 0;
    /// <summary>
    /// 玩家总战力
    /// </summary>
    private int m_totalFighting = 0;
    /// <summary>
    /// 玩家当前剩余体力恢复时间
    /// </summary>
    private int m_lastStaminaReTime = 0;
    /// <summary>
    /// 玩家主城显示的角色ID
    /// </summary>
    private int m_mainCityAvatarID = 5;
    /// <summary>
    /// 玩家当前天购买体力次数
    /// </summary>
    private int m_curDayBuyCount = 0;
    /// <summary>
    /// 玩家当前体力上次购入时间
    /// </summary>
    private string m_curBuyStaminaTime;
    /// <summary>
    /// 玩家当前英雄
    /// </summary>
    private Hero m_curHero;
    #endregion

    /// <summary>
    /// Created lazily by Instance and never reset here, so re-login relies on Init to clear hero
    /// data rather than on a new instance.
    /// </summary>
    private static Player m_self = null;

    /// <summary>
    /// 当前控制的英雄
    /// </summary>
    public Hero CurHero { get { return m_curHero; } }
    public float m_sprintSpeed = 30;				//冲锋速度
    public float m_sprintMaxDistance = 10;		//冲锋范围
    public float m_attackScope = 3;				//近战攻击范围
    /// <summary>
    /// 当前购买体力次数
    /// </summary>
    public int CurDayBuyCount { get { return m_curDayBuyCount; } }
    /// <summary>
    /// 当前体力上次购入时间
    /// </summary>
    public string CurBuyStaminaTime { get { return m_curBuyStaminaTime; } }
    /// <summary>
    /// 上次恢复剩余体力的时间
    /// </summary>
    public int LastStaminaReTime { get { return m_lastStaminaReTime; } }
    /// <summary>
    /// 当前VIP等级
    /// </summary>
    public int VipLevel { get { return m_vipLevel; } }
    /// <summary>
    /// 主城显示的角色ID
    /// </summary>
    public int MainCityAvatarID { get { return m_mainCityAvatarID; } }
    /// <summary>
    /// 体力上限，Vip等级开放了上限
    /// VIP表配置
    /// </summary>
    public int MaxStamina { get { return m_maxStamina; } }
    /// <summary>
    /// 总战斗力获取
    /// </summary>
    public int TotalFighting { get { return CalculatePlayerFighint(); } }
    /// <summary>
    /// 获取战斗序列角色
    /// </summary>
    public List<Hero> BattleSequenceHero
    {
        get
        {
            // Returns null, not an empty list, when nobody is in the lineup; UpdateCharacterActive
            // relies on that to place the first activated hero in slot 1. List order follows
            // dictionary enumeration, which is not guaranteed to be slot order.
            if (m_heroBattleSequence.Count == 0) return null;
            List<Hero> temp = new List<Hero>();
            foreach (var item in m_heroBattleSequence)
            {
                temp.Add(item.Value);
            }
            return temp;
        }
    }
    /// <summary>
    /// 单例接口
    /// </summary>
    public static Player Instance
    {
        get
        {
            // Only constructs the object; no Init runs here, so callers must call Init themselves
            // before using hero data.
            if (m_self == null)
            {
                m_self = new Player();
            }
            return m_self;
        }
    }
    
    #region 字段
    /// <summary>
    /// 是否切换角色
    /// </summary>
    public bool IsChangeHero = false;
    /// <summary>
    /// 将要切换的角色
    /// </summary>
    public Hero ChangeHero;
    /// <summary>
    /// 是否开启自动战斗
    /// </summary>
    public bool IsAutoFight = false;
    public bool IsBattleWindow = false;
    #endregion
    /// <summary>
    /// 玩家初始化
    /// </summary>
    public void Init()
    {
        // Clearing first matters because InitCreateAllHero stops at the first job key that already
        // exists and then never schedules the delayed hide.
        m_curHero = null;
        m_heroInfo.Clear();
        m_heroBattleSequence.Clear();
        InitCreateAllHero();

        // 延时检查升级和购买提示
        Messenger.AddListener(102u, new Callback(delayCheckNew), true);
        Messenger.AddListener(103u, new Callback(delayCheckNew), true);
    }

    void delayCheckNew()
    {
        // CheckNew runs half a second after the message instead of at once.
        TimerManager.StartTimer(CheckNew, 0.5f);
    }

    public void CheckNew()
    {
        bool isNew = false;

        // Requires every key 1 to MAX_HERO_COUNT, since the indexer throws KeyNotFoundException
        // otherwise. Disabled heroes are skipped, and the scan stops at the first enabled hero
        // whose level-up cost the player can afford; that flag becomes the CharacterWindow state
        // broadcast.
        for (int i = 1; i <= MAX_HERO_COUNT; ++i)
        {
            Hero hero = m_heroInfo[i];
            if (hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) <= 0) continue;
            
            int money_id = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTTYPE);
            int money_num = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTNUM);
            if( ItemDataManager.Instance.GetPlayerMoneyNum(money_id) >= money_num)
            {
                isNew = true;
                break;
            }
        }

        Messenger.Broadcast(MessageID.MSG_UPDATE_SYSTEM_STATE, WindowType.CharacterWindow, isNew);
    }

    public void OnDestroy()
    {
        SkillControl.Instance.OnDestroy();
    }
    /// <summary>
    /// 创建所有的职业英雄
    /// </summary>
    public void InitCreateAllHero()
    {
        GameObject parent = null;
        parent = new GameObject("HeroPoolContainer");

        // The container is kept across scene loads, so heroes parented to it persist too.
        GameObject.DontDestroyOnLoad(parent);
        for (int i = 1; i <= MAX_HERO_COUNT; i++)
        {
            // Job i is passed both as the character id and the roleID; the result is stored cast
            // to Hero.
            CharacterBase one = CharacterFactory.CreateCharacter(0, i, 0, 0, i); 
            one.CatchedTrans.parent = parent.transform;
            // A duplicate key aborts the whole method, skipping the remaining heroes and the
            // delayed hide below.
            if (!m_heroInfo.ContainsKey(i))
            {
                m_heroInfo.Add(i, (Hero)one);
            }
            else
            {
                return;
            }
        }


        // Hiding runs 0.1 s later, so a current hero set by CreateCharacter in the meantime is
        // left visible by DelayHideCreateAllHero.
        TimerManager.StartTimer(DelayHideCreateAllHero, 0.1f);
    }
    /// <summary>
    /// 延时隐藏创建的所有角色
    /// </summary>
    public void DelayHideCreateAllHero()
    {
        for (int i = 1; i <= MAX_HERO_COUNT; i++ )
        {
            // Every hero other than the current one is moved far off to (10000, 10000, 10000) and
            // deactivated; with no current hero yet, all of them are hidden.
            if (m_curHero == null)
            {
                m_heroInfo[i].CatchedTrans.position = new Vector3(10000, 10000, 10000);
                m_heroInfo[i].CatchedGo.SetActive(false);
            }
            else if (m_curHero != null && m_curHero != m_heroInfo[i])
            {
                m_heroInfo[i].CatchedTrans.position = new Vector3(10000, 10000, 10000);
                m_heroInfo[i].CatchedGo.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 创建主城主角
    /// </summary>
    /// <param name="id">角色ID</param>
    /// <param name="meshID">模型ID</param>
    /// <param name="matID">贴图ID</param>
    /// <param name="roleID">默认第一个英雄>1</param>
    public void CreateCharacter(int type, int id, int meshID, int matID, int roleID)
    {
        // An existing hero for id is reactivated and reused; otherwise a new character is built
        // and registered under id. Either way it becomes the current hero before the login data
        // load.
        if (m_heroInfo.ContainsKey(id))
        {
            Hero one = m_heroInfo[id];
            one.CatchedGo.SetActive(true);
            m_curHero = one;
        }
        else
        {
            CharacterBase one = CharacterFactory.CreateCharacter(type, id, meshID, matID, roleID);
            m_curHero = (Hero)one;
            m_heroInfo.Add(id, (Hero)one);
        }
        
        InitWhenLogin();
    }

    public void InitWhenLogin()
    {
        // Item, sign-in and skill data are set up first because GetOwnHeroInfo reads weapons and
        // equipment through ItemDataManager while computing hero attributes.
        ItemDataManager.Instance.Init();
        SigninDataManager.Instance.GetData();
        SkillControl.Instance.Init();

        //角色基本信息
        Cmd.PlayAttrInfo playerAttrInfo = XmlConvert<Cmd.PlayAttrInfo>.GetData("PlayerCharacterID");
        GetOwnHeroInfo(playerAttrInfo);
        //角色技能创建
        SkillControl.Instance.CheckNew();
        //英雄武器信息
        ItemDataManager.Instance.CheckWeaponAndEquips(-1);
        Singleton<StrengthManager>.Instance.InitStrength();
        // 初始化头像UI（目前默认展示第一个）
        Singleton<MainAvatarManager>.Instance.Init();
        // Runs after all attributes are set, so the affordability check uses current level-up
        // costs.
        CheckNew();
    }
    /// <summary>
    /// 直接登陆人不会走服务器端请求协议
    /// 直接获取本地的英雄信息数据
    /// </summary>
    /// <param name="playerAttrInfo">角色属性</param>
    public void GetOwnHeroInfo(Cmd.PlayAttrInfo playerAttrInfo)
    {
        // Saved-data path: copies player fields, then recalculates only heroes present in
        // m_heroInfo, ignoring list entries with unknown hero IDs.
        if (playerAttrInfo != null)
        {
            m_vipLevel = playerAttrInfo.vipLevel;
            m_lastStaminaReTime = playerAttrInfo.staminaRecoveryTime;
            m_mainCityAvatarID = playerAttrInfo.mainShowAvatar;
            m_curDayBuyCount = playerAttrInfo.buyCount;
            m_curBuyStaminaTime = playerAttrInfo.buyStaminaTime;
            for (int i = 0; i < playerAttrInfo.heroAttrList.Count; ++i)
            {
                int heroID = playerAttrInfo.heroAttrList[i].heroId;
                if (m_heroInfo.ContainsKey(heroID))
                {
                    CalculateCharacterAttr(playerAttrInfo.heroAttrList[i]);
                }
            }
        }
        else
        {
            // No saved data: player fields fall back to defaults with avatar 5, and each hero gets
            // its level-1 property row.
            m_vipLevel = 0;
            m_lastStaminaReTime = 0;
            m_curDayBuyCount = 0;
            m_mainCityAvatarID = 5;

            //直接登陆，无上次的初始化信息
            for (int job = 1; job <= MAX_HERO_COUNT; job++ )
            {
                // Example: job 3 gives (100 + 3) * 10000 + 1 = 1030001.
                int attrID = (HERO_BASE_ATTR+job) * 10000 + 1;
                //英雄职业ID * 10000 + 1等级
                if (m_heroInfo.ContainsKey(job))
                {
                    //设置角色属性表
                    CalculateCharacterAttr(job, attrID);
                }
            }
        }
        //第二步计算出体力上限
        m_maxStamina = ((VipTable)TableManager.GetTableData((int)TableID.VipTableID, m_vipLevel)).powerURV;
        // The return value is discarded; the call refreshes m_totalFighting.
        CalculatePlayerFighint();
    }

    /// <summary>
    /// 英雄角色属性
    /// </summary>
    /// <param name="jobID">角色职业</param>
    public void CalculateCharacterAttr(int jobID)
    {
        Hero hero = null;
        if (m_heroInfo.TryGetValue(jobID,out hero))
        {
            // Row ID is (100 + job) * 10000 + current level, e.g. job 2 at level 7 gives 1020007,
            // so the level must already be updated before this runs.
            int attrId = (HERO_BASE_ATTR + hero.JobID) * 10000 + hero.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_LEVEL];
            RolepropertyTable table = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, attrId);
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ID, attrId);
            hero.SetCharacterAttr(table);
            // Only notifies listeners; the fighting total itself is not recomputed here.
            Messenger.Broadcast(MessageID.MSG_HERO_CHANGE_FIGHTING);
        }
    }
    /// <summary>
    /// 更新英雄角色属性
    /// </summary>
    /// <param name="heroAttr">角色属性信息</param>
    public void CalculateCharacterAttr(Cmd.HeroAttrInfo heroAttr)
    {
        Hero hero = null;
        if (m_heroInfo.TryGetValue(heroAttr.heroId, out hero))
        {
            RolepropertyTable table = (RolepropertyTable)TableManager.GetTableData(
                (int)TableID.RolepropertyTableID, heroAttr.heroAttrID);
            //属性ID
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ID, heroAttr.heroAttrID);
            //是否激活
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE, heroAttr.isEnable);
            //英雄战斗序列
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE, heroAttr.battleSequence);
            // Slot 0 means out of the lineup. An occupied slot keeps its first hero, so a later
            // hero with the same slot in saved data is not added to the map, though its attribute
            // still records that slot.
            if (heroAttr.battleSequence != 0 && !m_heroBattleSequence.ContainsKey(heroAttr.battleSequence))
            {
                m_heroBattleSequence.Add(heroAttr.battleSequence, hero);
            }

            hero.SetCharacterAttr(table);
            //当前识装时装
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, heroAttr.curFaishonID);
            
            int curFaishonID = heroAttr.curFaishonID;
            // The weapon is looked up in item data, which is why ItemDataManager must be
            // initialised before this overload runs.
            int currWeaponID = ItemDataManager.Instance.GetCharacterEquip(heroAttr.heroId, EquipmentPart.Weapon).ItemID;
            EquipTable equipTable = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, curFaishonID);
            EquipTable weaponTable = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, currWeaponID);

            hero.AddOrUpdateEquipment(EquipmentPart.Body, equipTable.modelresource);
            hero.AddOrUpdateEquipment(EquipmentPart.Weapon, weaponTable.modelresource);

            Equipment e = ItemDataManager.Instance.GetEquipFromID(currWeaponID);
            // Refine row ID is job * 100 + refine level, e.g. job 3 at refine 4 gives 304.
            WeaponrefineTable table1 = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, hero.JobID * HERO_BASE_ATTR + e.RefineLevel);
            hero.AddPartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], table1.effect, "WpPt1");
            // Job 5 also gets the same effect on a second weapon part whose name has the _vice
            // suffix.
            if (hero.JobID == 5)
            {
                hero.AddPartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon] + "_vice", table1.effect, "WpPt1");
            }
            Messenger.Broadcast(MessageID.MSG_HERO_CHANGE_FIGHTING);
        }
    }
    /// <summary>
    /// 英雄角色属性
    /// </summary>
    /// <param name="jobId">角色职业类型</param>
    /// <param name="heroAttrID">角色属性ID</param>
    public void CalculateCharacterAttr(int jobID, int heroAttrID)
    {
        Hero hero = null;
        if (m_heroInfo.TryGetValue(jobID, out hero))
        {
            RolepropertyTable table = (RolepropertyTable)TableManager.GetTableData(
                (int)TableID.RolepropertyTableID, heroAttrID);
            // A missing property row leaves the hero untouched and broadcasts nothing.
            if (table != null)
            {
                List<Equipment> items = ItemDataManager.Instance.GetCharacterEquipsFromProfession(jobID);
                //属性ID
                hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ID, heroAttrID);

                // On first login only job 5 starts enabled; every hero starts outside the lineup
                // with the table's default suit as fashion.
                if (jobID == 5)
                {
                    hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE, 1);
                }
                else
                {
                    hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE, 0);
                }
                //英雄战斗序列
                hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE, 0);
                hero.SetCharacterAttr(table);
                hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, table.defaultSuit);

                Messenger.Broadcast(MessageID.MSG_HERO_CHANGE_FIGHTING);
            }
        }
    }
    /// <summary>
    /// 玩家角色的总包括英雄与宠物的战斗力
    /// </summary>
    /// <returns></returns>
    public int CalculatePlayerFighint()
    {
        // Sums fighting for heroes whose enable flag is exactly 1; the field keeps the full sum
        // while the result is a tenth by integer division, e.g. 1234 + 987 stores 2221 and returns
        // 222.
        m_totalFighting = 0;
        foreach (var item in m_heroInfo)
        {
            if (item.Value.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE] == 1)
            {
                m_totalFighting += item.Value.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHTING];
            }
        }
        return m_totalFighting / 10;
    }
    /// <summary>
    /// 升级角色英雄
    /// </summary>
    /// <param name="jobID">角色类型</param>
    /// <param name="disLevel">提升的等级</param>
    public void HeroUpdateLevel(int jobID, int disLevel = 1)
    {
        Hero hero = null;
        if (m_heroInfo.TryGetValue(jobID, out hero))
        {
            // The level is raised before CalculateCharacterAttr(jobID), which builds its row ID
            // from the current level. The upgrade message is broadcast even when jobID has no
            // hero.
            int curLevel = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL);
            curLevel += disLevel;
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_LEVEL, curLevel);
        }
        Messenger.Broadcast<int>(MessageID.MSG_CHARACTER_UPGRADE_LEVEL, jobID);
        //升级时增加属性 & 战斗力
        CalculateCharacterAttr(jobID);
        CalculatePlayerFighint();
        SavePlayerData();
    }
    /// <summary>
    /// 获取制定职业的英雄
    /// </summary>
    /// <param name="jobID">角色类型</param>
    public Hero GetSpecificHero(int jobID)
    {
        if (m_heroInfo.ContainsKey(jobID))
        {
            return m_heroInfo[jobID];
        }
        return null;
    }
    /// <summary>
    /// 获取当前总的英雄列表
    /// </summary>
    public List<Hero> GetHeroList()
    {
        List<Hero> temp = new List<Hero>();
        foreach (var item in m_heroInfo)
        {
            temp.Add(item.Value);
        }
        return temp;
    }
    /// <summary>
    /// 编组战斗角色
    /// </summary>
    /// <param name="jobID"></param>
    /// <param name="sequence"></param>
    public void SetGoBattleCharacter(int jobId, int sequence)
    {
        // Throws KeyNotFoundException for an unknown job. Slot 0 removes the hero from the map
        // using the slot stored in its own attribute; any other slot places the hero there,
        // replacing whoever the map held for that slot.
        Hero hero = m_heroInfo[jobId];
        if (sequence == 0)
        {
            m_heroBattleSequence.Remove(hero.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE]);
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE, 0);
        }
        else
        {
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE, sequence);
            if (!m_heroBattleSequence.ContainsKey(sequence))
            {
                m_heroBattleSequence.Add(sequence, hero);
            }
            else
            {
                m_heroBattleSequence[sequence] = hero;
            }
        }
        SavePlayerData();
    }
    /// <summary>
    /// 更换战斗序列
    /// 利用UI界面做编组操作
    /// 超出上阵的最大序列号则判为无效编组
    /// </summary>
    /// <param name="jobID">角色职业</param>
    public void BattleSequenceCharacter(int jobID)
    {
        // Finds the lineup slot of the given job; a job outside the lineup leaves sequence at 0
        // and nothing switches. The incoming hero takes the outgoing hero's local position, and
        // the camera mounts on it when a main camera exists.
        int sequence = 0;
        foreach (var item in m_heroBattleSequence)
        {
            if (item.Value.JobID == jobID)
            {
                sequence = item.Key;
                break;
            }
        }

        if (sequence == 0) return;

        Vector3 position = m_curHero.CatchedTrans.localPosition;
        m_curHero.CatchedGo.SetActive(false);
        if (m_heroBattleSequence.ContainsKey(sequence))
        {
            m_curHero = m_heroBattleSequence[sequence];
            m_curHero.CatchedTrans.localPosition = position;
            m_curHero.CatchedGo.SetActive(true);
            AttackBtnMgr.SetSkill();
            if (MainCamera.Instance)
            {
                MainCamera.Instance.MountPoint = m_curHero.CatchedTrans;
            }
            Messenger.Broadcast(MessageID.MSG_BATTLE_CHANGE_HERO);
        }
    }

    /// <summary>
    /// 玩家登陆一个新的战斗角色
    /// </summary>
    public void BattleSequenceCharacter()
    {
        // Starts at slot 3 and drops to any smaller key seen, so slots {2, 3} pick 2; keys above 3
        // are never chosen, and if slots 1 to 3 are empty no switch happens. Every lineup hero is
        // reset and hidden either way.
        int sequence = 3;
        foreach (var item in m_heroBattleSequence)
        {
            if (item.Key <= sequence) sequence = item.Key;
            Hero hero = m_heroBattleSequence[item.Key];
            hero.Reset();
            hero.CatchedGo.SetActive(false);
        }
        if (m_heroBattleSequence.ContainsKey(sequence))
        {
            // m_curHero must already be set, as it is dereferenced here.
            m_curHero.CatchedGo.SetActive(false);
            m_curHero = m_heroBattleSequence[sequence];
            m_curHero.CatchedGo.SetActive(true);
            AttackBtnMgr.SetSkill();
            Messenger.Broadcast(MessageID.MSG_BATTLE_CHANGE_HERO);
        }
    }
    /// <summary>
    /// 检查主角是否可以切换，如果可以切换则切换至下一个可终角色
    /// </summary>
    /// <param name="sequece">切换角色的战斗序列</param>
    public bool CanChangeCharacter(int sequece)
    {
        // Throws KeyNotFoundException for an empty slot. A dead target refuses; an attacking
        // current hero defers the swap to ChangeCharacter after the skill's remaining time and
        // returns false, e.g. RunTime 1.2 with 0.5 lapsed waits 0.7 s; a hero being hit refuses.
        if (m_heroBattleSequence[sequece].CurrentStateType == ActStateType.Dead)
        {
            return false;
        }
        if (m_curHero.CurrentStateType == ActStateType.Attack)
        {
            TimerManager.StartTimer(ChangeCharacter, 
                m_curHero.CurrentSkill.RunTime - m_curHero.CurrentSkill.TimeLapsed, (object)sequece);
            return false;
        }
        if (m_curHero.CurrentStateType == ActStateType.BeHit)
        {
            return false;
        }
        Vector3 pos = m_curHero.CatchedTrans.position;
        m_curHero.CatchedGo.SetActive(false);
        if (m_heroBattleSequence.ContainsKey(sequece))
        {
            m_curHero.CatchedGo.SetActive(false);
            // CloseAutoFight acts on CurHero, so it stops the outgoing hero's behaviour tree
            // before the swap; the incoming hero's tree is then started only if IsAutoFight is
            // set.
            Instance.CloseAutoFight();
            m_curHero = m_heroBattleSequence[sequece];
            // The navigation agent is off while the position is set and turned back on afterwards,
            // placing the new hero at the old hero's world position.
            m_curHero.CharacterNavMeshAgent.enabled = false;
            m_curHero.SetPosition(pos);
            m_curHero.CharacterNavMeshAgent.enabled = true;
            m_curHero.CatchedGo.SetActive(true);
            if (Instance.IsAutoFight)
            {
                Instance.StartAutoFight();
            }
            else
            {
                Instance.CloseAutoFight();
            }
            AttackBtnMgr.SetSkill();
            MainCamera.Instance.MountPoint = m_curHero.CatchedTrans;
            Messenger.Broadcast(MessageID.MSG_BATTLE_CHANGE_HERO);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 延时等待动作放完的回调函数
    /// </summary>
    /// <param name="seq">切换角色的序列号</param>
    public void ChangeCharacter(object seq)
    {
        // Timer callback from CanChangeCharacter: performs the same swap without rechecking
        // whether either hero is dead, attacking or being hit.
        int sequece = (int)seq;
        Vector3 pos = m_curHero.CatchedTrans.position;
        m_curHero.CatchedGo.SetActive(false);
        if (m_heroBattleSequence.ContainsKey(sequece))
        {
            m_curHero.CatchedGo.SetActive(false);
            Instance.CloseAutoFight();
            m_curHero = m_heroBattleSequence[sequece];
            m_curHero.CharacterNavMeshAgent.enabled = false;
            m_curHero.SetPosition(pos);
            m_curHero.CharacterNavMeshAgent.enabled = true;
            m_curHero.CatchedGo.SetActive(true);
            if (Instance.IsAutoFight)
            {
                Instance.StartAutoFight();
            }
            else
            {
                Instance.CloseAutoFight();
            }
            AttackBtnMgr.SetSkill();
            MainCamera.Instance.MountPoint = m_curHero.CatchedTrans;
            Messenger.Broadcast(MessageID.MSG_BATTLE_CHANGE_HERO);
        }
    }
    /// <summary>
    /// 编组英雄序列属性复位
    /// </summary>
    public void ResetBattleSequenceAttr()
    {
        // Reapplies attributes through the parameterless SetCharacterAttr for lineup heroes only,
        // as ResurrectionAllHero also does.
        foreach (var item in m_heroBattleSequence)
        {
            item.Value.SetCharacterAttr();
        }
    }
    /// <summary>
    /// 获取制定序列的角色
    /// </summary>
    /// <param name="sequence">指定战斗序列</param>
    public Hero GetCurSequenceBattleCharacter(int sequence)
    {
        if (m_heroBattleSequence.ContainsKey(sequence))
        {
            return m_heroBattleSequence[sequence];
        }
        return null;
    }
    /// <summary>
    /// 清空战斗序列表
    /// </summary>
    public void ClearBattleSequenceCharacter()
    {
        // Each lineup hero's slot attribute is zeroed before the map is cleared, so the saved
        // snapshot shows nobody in the lineup.
        foreach (var item in m_heroBattleSequence)
        {
            item.Value.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE, 0);
        }
        m_heroBattleSequence.Clear();
        SavePlayerData();
    }
    /// <summary>
    /// 更新玩家VIP等级，用api分包
    /// </summary>
    /// <param name="vipLevel">升级后的VIP等级</param>
    public void UpdateVipLeve(int vipLevel)
    { 
        m_vipLevel = vipLevel;
        // The stamina cap is re-read from the VIP row for the new level before the change is
        // broadcast and saved.
        m_maxStamina = ((VipTable)TableManager.GetTableData(
                (int)TableID.VipTableID, m_vipLevel)).powerURV;
        Messenger.Broadcast<int>(MessageID.MSG_PLAYER_CHANGE_VIP_LEVEL, m_vipLevel);
        SavePlayerData();
    }
    /// <summary>
    /// 更新玩家体力的剩余恢复时间
    /// </summary>
    /// <param name="time">玩家剩余恢复时间</param>
    public void UpdateLastReTime(int time)
    {
        m_lastStaminaReTime = time;
        SavePlayerData();
    }
    /// <summary>
    /// 更新英雄激活状态
    /// </summary>
    /// <param name="jobID">被激活的角色职业</param>
    public void UpdateCharacterActive(int jobID)
    {
        // Acts only on a known hero that is not yet enabled, so repeated calls for the same job do
        // nothing. The hero becomes the main-city avatar and joins the lineup: slot 1 when the
        // lineup is empty, otherwise the first free slot of 1 to 3 when fewer than three are
        // filled.
        if (m_heroInfo.ContainsKey(jobID) && m_heroInfo[jobID].CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) < 1)
        {
            m_heroInfo[jobID].CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE, 1);
            //英雄激活事件
            Messenger.Broadcast<int>(MessageID.MSG_PLAYER_CHANGE_SHOW_MAINCITY_AVATAR, jobID);
            Messenger.Broadcast<int>(MessageID.MSG_CHARACTER_UPGRADE_LEVEL, jobID);
            Messenger.Broadcast<int>(MessageID.MSG_NEW_HERO_STATE, jobID);
            UpdateMainCityAvatar(jobID);
            List<Hero> heroBS = Instance.BattleSequenceHero;
            if (heroBS == null)
            {
                Instance.SetGoBattleCharacter(jobID, 1);
            }
            else if (heroBS.Count < 3)//目前固定为三个战斗位置
            {
                Hero hero = null;
                // Example: slots 1 and 3 taken, so slot 2 is chosen.
                for (int i = 1; i < 4; ++i)
                {
                    hero = Instance.GetCurSequenceBattleCharacter(i);
                    if (hero == null)
                    {
                        Instance.SetGoBattleCharacter(jobID, i);
                        break;
                    }
                }
            }
            SavePlayerData();
        }
    }
    /// <summary>
    /// 更新主城展示时显示的头像信息
    /// </summary>
    /// <param name="jobID">职业ID</param>
    public void UpdateMainCityAvatar(int jobID)
    {
        m_mainCityAvatarID = jobID;
        SavePlayerData();
    }
    /// <summary>
    /// 更新购入体力丹的当前天数
    /// </summary>
    /// <param name="buyCount">当前天的购入体力丹数</param>
    public void UpdateCurDayCount(int buyCount)
    {
        m_curDayBuyCount = buyCount;
        SavePlayerData();
    }
    /// <summary>
    /// 更新当前体力的购入时间
    /// </summary>
    /// <param name="buyTime">购入体力时间</param>
    public void UpdateBuyStaminaTime(string buyTime)
    {
        m_curBuyStaminaTime = buyTime;
        SavePlayerData();
    }
    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public void SavePlayerData()
    {
        // Every call writes a full snapshot; each hero is stored by job with its attribute row ID,
        // enable flag, lineup slot and fashion, which CalculateCharacterAttr(HeroAttrInfo) reads
        // back on the next login.
        PlayAttrInfo player = new PlayAttrInfo();
        player.vipLevel = m_vipLevel;
        player.mainShowAvatar = m_mainCityAvatarID;
        player.buyCount = m_curDayBuyCount;
        player.staminaRecoveryTime = m_lastStaminaReTime;
        player.buyStaminaTime = m_curBuyStaminaTime;
        for (int i = 1; i <= Player.MAX_HERO_COUNT; i++)
        {
            Cmd.HeroAttrInfo heroAttrInfo = new HeroAttrInfo();
            heroAttrInfo.heroId = m_heroInfo[i].JobID;
            heroAttrInfo.heroAttrID = m_heroInfo[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ID];
            heroAttrInfo.isEnable = m_heroInfo[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE];
            heroAttrInfo.battleSequence = m_heroInfo[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_BATTLESEQUENCE];
            heroAttrInfo.curFaishonID = m_heroInfo[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID];
            player.heroAttrList.Add(heroAttrInfo);
        }
        XmlConvert<PlayAttrInfo>.SaveData(player, "PlayerCharacterID");
    }

    /// <summary>
    /// 检测角色是否可以自动战斗
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsInfighting(int type)
    { 
        // Linear scan over HeroType, e.g. type 11 returns true and type 3 false.
        for(int i = 0; i< HeroType.Length; i++)
        {
            if(type == HeroType[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 启动AI
    /// </summary>
    public void StartAutoFight()
    {
        // Returns without effect when there is no current hero, behaviour tree or external
        // behaviour, so it can be called before any hero is active.
        if (CurHero == null || CurHero.CharacterBehaviorTree == null || CurHero.CharacterBehaviorTree.ExternalBehavior == null)
        {
            return;
        }
        CurHero.CharacterBehaviorTree.enabled = true;
        CurHero.CharacterBehaviorTree.OnBehaviorStarted();
        CurHero.CharacterBehaviorTree.EnableBehavior();
    }

    /// <summary>
    /// 关闭AI
    /// </summary>
    public void CloseAutoFight()
    {
        if (CurHero == null || CurHero.CharacterBehaviorTree == null || CurHero.CharacterBehaviorTree.ExternalBehavior == null)
        {
            return;
        }
        // After disabling the tree, movement is stopped as well with StopMove.
        CurHero.CharacterBehaviorTree.DisableBehavior();
        CurHero.CharacterBehaviorTree.enabled = false;
        CurHero.StopMove();
    }

    /// <summary>
    /// 复活英雄
    /// </summary>
    public void ResurrectionAllHero()
    { 
        
        // Only lineup heroes have attributes reapplied; heroes outside the lineup are untouched.
        foreach (var item in m_heroBattleSequence)
        {
            item.Value.SetCharacterAttr();
        }
    }

    /// <summary>
    /// 获取玩家所有英雄的HP总量
    /// </summary>
    /// <returns></returns>
    public int GetAllHP()
    {
        // Totals every hero in m_heroInfo, enabled or not, unlike CalculatePlayerFighint, which
        // counts only enabled heroes.
        int HP = 0;
        if (m_heroInfo == null) return 0;
        foreach (var item in m_heroInfo)
        {
            HP += item.Value.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX];
        }
        return HP;
    }

    /// <summary>
    /// 获取玩家所有英雄攻击总量
    /// </summary>
    /// <returns></returns>
    public int GetAllGJ()
    {
        // Same pattern as GetAllHP, summing attack over every hero.
        int GJ = 0;
        if (m_heroInfo == null) return 0;
        foreach (var item in m_heroInfo)
        {
            GJ += item.Value.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK];
        }
        return GJ;
    }

    /// <summary>
    /// 获取玩家所有英雄防御总量
    /// </summary>
    /// <returns></returns>
    public int GetAllFY()
    {
        // Same pattern as GetAllHP, summing defence over every hero.
        int FY = 0;
        if (m_heroInfo == null) return 0;
        foreach (var item in m_heroInfo)
        {
            FY += item.Value.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE];
        }
        return FY;
    }
}

/*
 * Singleton that holds the state of each battle (timer, stars, healing-food uses, revive and
 * switch counters, win drops) and relays game messages to the BattleWindow it is given. Init
 * removes each handler before adding it, so calling it repeatedly never subscribes twice.
 * SetWindow or Window must supply the window before events arrive, and BattleStart must run before
 * any method that reads m_levelTable. A win or a loss sets m_isOver, reports the result with each
 * hero's damage and health through SDKManager and opens the matching panel; ReStartBattle clears
 * the flag after a revive.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager : Singleton<BattleManager>{
    
    BattleWindow m_window;

    /// <summary>
    /// AllHp, AllBanner and the m_*Banner fields split a boss health pool into bars; ShowBossHp
    /// sets them up and ChangeBossHp drains them.
    /// </summary>
    private int AllHp = 1024;
    private int AllBanner = 10;
    /// <summary>
    /// Seconds left in the battle; ChangeBattleTime counts it down, and BattleStart or ResetTime
    /// reload it from levelTime.
    /// </summary>
    private int m_battleTime = 300;
    private int m_oneBannerHp;
    private int m_curBannerNum;
    private int m_curBannerHp;
    private int m_reHp;
    private bool m_isOver;
    /// <summary>
    /// Stars for the current run; it starts at 3 and drops when healing food passes a threshold on
    /// levels that use that star rule.
    /// </summary>
    private int m_curStar = 3;
    /// <summary>
    /// Healing-food uses left in this battle, 2 at start; m_useBlood counts the uses and is
    /// reported when the level ends.
    /// </summary>
    private int m_allBlood;
    private int m_useBlood;
    private CommonItem m_bloodItem;
    private LevelTable m_levelTable;
    private int[] awardArray;
    private int[] showArray;
    /// <summary>
    /// Drops for the earned stars, merged to one entry per item ID by GetStarAward on a win.
    /// </summary>
    private List<DropManager.DropItem> m_winDrop = new List<DropManager.DropItem>();
    private int m_floor;
    private bool isWin;

    /// <summary>
    /// These counters are sent with the level result; BattleStart zeroes them, and the die panel
    /// increments ReliveTime after a paid revive.
    /// </summary>
    public int ReliveTime = 0;
    public int BianTime = 0;
    public int ChangeTime = 0;
    public bool AudioFigntLock;
    public Vector3 GoTargetPsoition;  //Boss位置坐标

    public BattleWindow Window
    {
        get { return m_window; }
        set { m_window = value; }
    }

    public void Init()
    {
        //战斗界面刷新
        Messenger.RemoveListener(120009u, UpdateUI);
        Messenger.AddListener(120009u, UpdateUI);
        //战斗胜利
        Messenger.RemoveListener(120006u, BattleWin);
        Messenger.AddListener(120006u, BattleWin);
        //战斗失败
        Messenger.RemoveListener(120011u, BattleLose);
        Messenger.AddListener(120011u, BattleLose);
        //英雄阵亡
        Messenger.RemoveListener(MessageID.MSG_BATTLE_HERO_DEAD, HeroDead);
        Messenger.AddListener(MessageID.MSG_BATTLE_HERO_DEAD, HeroDead);
        //血量改变
        Messenger.RemoveListener(120012u, ChangeHp);
        Messenger.RemoveListener(120013u, ChangeMp);
        Messenger.RemoveListener(120014u, ChangeRage);
        Messenger.RemoveListener(120015u, ChangeBossHP);
        Messenger.RemoveListener(120017u, ChangeHero);

        Messenger.AddListener(120012u, ChangeHp);
        Messenger.AddListener(120013u, ChangeMp);
        Messenger.AddListener(120014u, ChangeRage);
        Messenger.AddListener(120015u, ChangeBossHP);
        Messenger.AddListener(120017u, ChangeHero);

        //召唤Boss显示
        Messenger.RemoveListener(120016u, ChangeGoSprite);
        Messenger.AddListener(120016u, ChangeGoSprite);
        //道具提示显示
        Messenger.RemoveListener<string>(500u, ShowPropInfo);
        Messenger.AddListener<string>(500u, ShowPropInfo);
        //提示前往Boss图标显示
        Messenger.RemoveListener(501u, ShowGOSprite);
        Messenger.AddListener(501u, ShowGOSprite);

        Messenger.RemoveListener<int>(140002u, OnVipChange);
        Messenger.AddListener<int>(140002u, OnVipChange);


    }

    public void SetWindow(BattleWindow bw)
    {
        m_window = bw;
    }

    //时间倒数
    public void ChangeBattleTime(int t)
    {
        // After the subtraction a negative time is clamped to 0 and triggers BattleLose; exactly 0
        // does not. With 1 second left, subtracting 2 gives -1, so the loss runs and the label
        // shows zero.
        m_battleTime -= t;
        m_window.ChangeCountDown(m_battleTime);
        if (m_battleTime < 0)
        {
            m_battleTime = 0;
            BattleLose();
        }
        if (m_window != null)
        {
            m_window.ChangeTimeLabel(SceneTool.NumToTime(m_battleTime));
        }
    }

    //刷新战斗界面
    void UpdateUI()
    {
        if (m_window != null)
        {
            m_window.UpdateBattleUI();
        }
    }

    public void ChangeHeroRage()
    {
        if (m_window != null)
        {
            m_window.ChangeHeroRage();
        }
    }

    //战斗结束----胜利
    void BattleWin()
    {
        if (Player.Instance.CurHero.ISShapeChangeUseSkill)
        {
            return;//变身过程中不能触发胜利事件
        }
        Player.Instance.CurHero.CharacterBehaviorTree.DisableBehavior();
        m_window.GoSprite.gameObject.SetActive(false);
        m_isOver = true;
        // Stars are read at this point, so food used earlier in the battle has already shrunk the
        // award set.
        GetStarAward();
        foreach (var item in m_winDrop)
        {
            ItemDataManager.Instance.AddAllItemByID(item.ID, item.Num);
        }
        //保存进度
        Singleton<LevelManager>.Instance.SaveNextLevel(m_levelTable, m_curStar);
        if (m_window != null)
        {
            m_window.ShowWinPanel();
        }
        FinshLevelEvent("suc");
        Singleton<SDKManager>.Instance.finishLevel(CurLvString());

        Player.Instance.CloseAutoFight();

        GiftBagControl.Instance.IsShouldShowWinGiftBag = false;
        isWin = true;
      
    }

    //战斗结束----失败
    void BattleLose()
    {
        // Levels of type 3, which BattleStart sets up with SetNewGuide, never lose; m_isOver
        // blocks a second loss after either outcome.
        if (m_levelTable.type == 3) return;
        if (m_isOver) return;
        m_window.GoSprite.gameObject.SetActive(false);
        m_isOver = true;
        if (m_window != null)
        {
            // A loss opens the die panel first, offering a paid revive before the lose panel.
            m_window.ShowHeroDiePanel();
        }

        FinshLevelEvent("fail");
        Singleton<SDKManager>.Instance.failLevel(CurLvString());

        Player.Instance.CurHero.StopBehaviorTree();
        Player.Instance.CurHero.Dead = true;

        GameCoreController.Instance.PauseAllEnemy();
        GiftBagControl.Instance.IsShouldShowWinGiftBag = false;
        
    }

    //英雄阵亡：换上下一个存活的出战英雄，全队阵亡才算失败
    void HeroDead()
    {
        foreach (GameObject head in m_window.ChararcterBattleChange.Heros)
        {
            // Heads are matched to heroes by parsing the GameObject name as the hero id; the first
            // active head whose hero is alive is switched in.
            if (head.activeSelf && !Player.Instance.GetSpecificHero(int.Parse(head.name)).Dead)
            {
                m_window.ChararcterBattleChange.HeadsClick(head);
                return;
            }
        }
        // No living hero is left, so this broadcasts the message that Init routes to BattleLose.
        Messenger.Broadcast(120011u);
    }

    private void FinshLevelEvent(string res)
    {

        // Elapsed time is levelTime minus the time left: 300 minus 120 gives 180.
        var costTime = m_levelTable.levelTime - m_battleTime;
        var propBlueHealth = 0;
        var propBigHealth = 0;
        var propRedTeamAttack = 0;
        var propGreenTeamDef = 0;

        // Pickup counts for four item ids are read before LevelGetProps is cleared; an id that is
        // missing reports 0.
        if (Player.Instance.LevelGetProps.ContainsKey(1010000))
        {
            propBlueHealth = Player.Instance.LevelGetProps[1010000];
        }

        if (Player.Instance.LevelGetProps.ContainsKey(1020000))
        {
            propBigHealth = Player.Instance.LevelGetProps[1020000];
        }

        if (Player.Instance.LevelGetProps.ContainsKey(1043610))
        {
            propRedTeamAttack = Player.Instance.LevelGetProps[1043610];
        }

        if (Player.Instance.LevelGetProps.ContainsKey(1041510))
        {
            propGreenTeamDef = Player.Instance.LevelGetProps[1041510];
        }

        // Clearing here means each level end reports its pickups once.
        Player.Instance.LevelGetProps.Clear();

        var heroID = 0;
        float heroPercent = 0;
        float heroHp = 0;

        var heroIDs = 0;
        float heroIDsPercent = 0;
        float heroIDsHp = 0;

        var heroIDss = 0;
        float heroIDssPercent = 0;
        float heroIDssHp = 0;

        var allHurt = 0f;

        // Total of all recorded damage; each hero's share is divided by it.
        foreach (var item in GameCoreController.Instance.HerosHurtValue.Values)
        {
            allHurt += item;
        }

        for (int i = 0; i < Player.Instance.BattleSequenceHero.Count;i++ )
        {
            Hero hero = Player.Instance.BattleSequenceHero[i];
            float Percent = 0f;
            if (GameCoreController.Instance.HerosHurtValue.ContainsKey(hero.RoleID))
            {
                Percent = GameCoreController.Instance.HerosHurtValue[hero.RoleID] / allHurt;
            }
            var hpResult = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);
            var hpOriginalResult = hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);
            // Negative health is clamped, so the fraction left never goes below 0: 0 of 800 gives
            // 0.
            if (hpResult <= 0)
            {
                hpResult = 0;
            }
            var heroRepainPercent = hpResult/(float)hpOriginalResult;

            // Only the first three team heroes are reported; a slot with no hero stays 0.
            if (i == 0)
            {
                heroID = hero.RoleID;
                heroPercent = Percent;
                heroHp = heroRepainPercent;
            }
            else if (i == 1)
            {
                heroIDs = hero.RoleID;
                heroIDsPercent = Percent;
                heroIDsHp = heroRepainPercent;
            }
            else if (i == 2)
            {
                heroIDss = hero.RoleID;
                heroIDssPercent = Percent;
                heroIDssHp = heroRepainPercent;
            }
        }
        Singleton<SDKManager>.Instance.finishLevel(CurLvString(), m_levelTable.type, res, m_curStar, costTime, BianTime, ChangeTime,
            ReliveTime, m_useBlood, propBlueHealth, propBigHealth, propRedTeamAttack, propGreenTeamDef,
            heroID, heroPercent, heroHp, heroIDs, heroIDsPercent, heroIDsHp, heroIDss, heroIDssPercent, heroIDssHp);
    }

    public string CurLvString(){
        // Levels are numbered 12 per section: section 2, index 3 gives (2-1)*12+3 = 15, and so
        // lv_015.
        var index = (m_levelTable.section - 1)*12 + m_levelTable.index;
        return "lv_" + index.ToString("000");
    }
    public int CurLvType()
    {
        return m_levelTable.type;
    }
    //重新开始
    public void ReStartBattle()
    {
        // Used after a paid revive: the current hero is reset, the clock goes back to the full
        // levelTime, enemies are restored, and the behavior tree restarts only if auto fight is
        // on.
        Player.Instance.CurHero.Reset();

        //重置时间
        ResetTime();

        //是否显示前往Boss0标志
        m_window.GoSprite.SetActive(GameCoreController.Instance.m_enemyTips.Count == 0);
        GameCoreController.Instance.RestoreAllEnemy();
        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.CurHero.StartBehaviorTree();
        }
        // Clearing m_isOver lets a later win or loss be handled again.
        m_isOver = false;
        isWin = false;
        m_window.UpdateBattleUI();
    }

    //血量改变
    public void ChangeHp()
    {
        if (m_window != null)
        {
            m_window.ChangeHp();
        }
    }
    public void ChangeMp()
    {
        if (m_window != null)
        {
            m_window.ChangeMp();
        }
    }
    public void ChangeRage()
    {
        if (m_window != null)
        {
            m_window.ChangeRage();
        }
    }

    public void ChangeBossHP()
    {
        if (m_window != null)
        {
            m_window.ChangeBoosHP();
        }
    }
    //连击数
    public void ChangeCombo(BattleWordAttr attr)
    {
        if (m_window != null)
        {
            m_window.ChangeComboLabel(attr);
        }
    }

    //人物改变
    public void ChangeHero()
    {
        if (m_window != null)
        {
            m_window.ChangeHeadImage();
            m_window.ChangeHeadLevel();
            m_window.ChangeHeadName();
            m_window.ChangeHp();
            m_window.ChangeMp();
            m_window.ChangeRage();
        }
    }

    public void ChangeGoSprite()
    {
        if (m_window != null)
        {
            // The go-to marker points at the position of the next monster trigger.
            GoTargetPsoition = MonsterTriggerManager.Instance.getNextTriggerPos();
            m_window.EnemyTipScript.TargetPosition  = GoTargetPsoition;    
            m_window.GoSprite.gameObject.SetActive(true);                   
        }
    }

    //显示道具信息
    public void ShowPropInfo(string str)
    {
        if (m_window != null)
        {
            m_window.ShowPropTipInfo(str);
        }
    }

    //显示前往Boss图标
    public void ShowGOSprite()
    {
        if (m_window != null)
        {
            m_window.ShowGOSprite();
        }
    }

    public void OnVipChange(int vip)
    {
        // The vip argument is ignored; the player's current VipLevel decides.
        if (Player.Instance.VipLevel > 0)
        {
            SetAutoFightBtn(true);
            EnableAutoFight();
        }
    }

    public void ShowFightUp(int value1, int value2)
    {
    }

    //战斗开始
    public void BattleStart(int floor)
    {
        // Resets the flags and counters for a new battle; the time left is reloaded only when
        // floor is 0, so a later floor keeps the running clock.
        m_isOver = false;
        isWin = false;
        m_floor = floor;
        m_curStar = 3;

        ReliveTime = 0;
        BianTime = 0;
        ChangeTime = 0;

        m_levelTable = Singleton<LevelManager>.Instance.GetCurFightLevel();

        //切换场景时重置剩余时间
        //系统底层过场景会计时, 加载场景卡顿再加上处理初始化消息耗时会导
        //致剩余时间不正确, 需重置
        if (m_floor == 0)
        {
            m_battleTime = m_levelTable.levelTime;
        }

        //设置食物数量
        m_allBlood = 2;
        m_useBlood = 0;
        // Each battle allows two uses of the best healing item held at the start; if m_bloodItem
        // is null, UseBloodFood still counts the uses but consumes nothing.
        m_bloodItem = ItemDataManager.Instance.GetMaxBooldItem();

        //设置星星
        if (m_window != null)
        {
            m_window.ChangeStarList(m_curStar);
            if (Singleton<BattleManager>.Instance.GetFloor() == 0)
            {
                m_window.ChangeBloodFood(m_allBlood);
            }

            // Type 3 gets the guide setup. Level 1 of section 1 on type 1 hides the food and
            // auto-fight buttons. Every other level shows them and applies the VIP auto-fight
            // state.
            if (m_levelTable.type == 3)
            {
                m_window.SetNewGuide();
            }
            else if (m_levelTable.type == 1 && m_levelTable.section == 1)
            {
                if (m_levelTable.index == 1)
                {
                    m_window.FoodBtn.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    m_window.FoodBtn.transform.parent.gameObject.SetActive(true);
                }
                if (m_levelTable.index == 1)
                {
                    m_window.AutofightBtn.gameObject.SetActive(false);
                    SetAutoFightBtn(false);
                }
                else
                {
                    m_window.AutofightBtn.gameObject.SetActive(true);
                    SetAutoFightBtn(true);
                    //设置自动战斗VIP图标
                    SetVipAuto();
                }
            }
            else
            {
                m_window.FoodBtn.transform.parent.gameObject.SetActive(true);
                m_window.AutofightBtn.gameObject.SetActive(true);
                SetAutoFightBtn(true);
                //设置自动战斗VIP图标
                SetVipAuto();
            }
        }

        //第1章第1节
        if (m_levelTable.section == 1 && m_levelTable.index == 1 && Singleton<LevelManager>.Instance.GetMaxLevel() == 1 && Singleton<LevelManager>.Instance.GetMaxSectin() == 1)
        {
        }
        //第1章第2节
        else if (m_levelTable.section == 1 && m_levelTable.index == 2)
        {
        }
    }
    
    //设置VIP自动战斗
    private void SetVipAuto()
    {
        if (Player.Instance.VipLevel > 0)
        {
            m_window.EnableAutoFightBtn();
        }
        else
        {
            m_window.DisableAutoFightBtn();
        }
    }

    public void EnableAutoFight()
    {
        if (m_window != null)
        {
            m_window.EnableAutoFightBtn();
        }
    }

    public void SetNewGuideHead()
    {
        if (m_levelTable.type == 3)
        {
            m_window.ChangeNewGuideHead();
        }
    }

    //重置时间
    public void ResetTime()
    {
        m_battleTime = m_levelTable.levelTime;
    }

    //暂停战斗
    public void PauseBattle()
    {
        Time.timeScale = 0;
        //弹出暂停界面
        m_window.ShowExitPanel();
        Singleton<SDKManager>.Instance.gamePause();
    }
    
    //回复战斗
    public void ResumeBattle()
    {
        Time.timeScale = 1;
        //关闭暂停界面
        m_window.HideExitPanel();
    }

    //结束战斗
    public void ExitBattle()
    {
        //关闭战斗窗口
        ExitBattleWindow();
        SceneMapManager.GotoMainCity(isWin);
    }

    //关闭战斗窗口
    public void ExitBattleWindow()
    {
        //关闭面板窗口
        m_window.HideExitPanel();
        m_window.HideLosePanel();
        m_window.HideWinPanel();
        m_window.HideDiePanel();
        Time.timeScale = 1;

        Singleton<StoryManager>.Instance.DestoryStory();
        Singleton<BattlePropManager>.Instance.OnRest();
        m_window.ChararcterBattleChange.HerosRest();



        Singleton<BattlePropManager>.Instance.LevelsEndPropRapid();
    }

    public void BattleToFive()
    {
        WindowManager.OpenWindow(3003, null);
    }

    public void BattleToWeapon()
    {
        WindowManager.OpenWindow(3005, null);
    }

    public void BattleToSkill()
    {
        WindowManager.OpenWindow(3004, null);
    }

    public void BattleToEquip()
    {
        WindowManager.OpenWindow(3002, null);
    }

    public void ShowTipInfo(string str)
    {
        m_window.ShowTip(str);
    }

    public void ShowBossHp()
    {
        // 1024 HP over 10 bars gives 102 per bar with a remainder of 4; the remainder belongs to
        // the last bar and is added here at once only when there is a single bar.
        m_oneBannerHp = AllHp / AllBanner;
        m_curBannerNum = AllBanner;
        m_curBannerHp = m_oneBannerHp;
        m_reHp = AllHp % AllBanner;

        if (AllBanner == 1)
        {
            m_curBannerHp += m_reHp;
        }
    }

    public void ChangeBossHp(int hurt)
    {
        int hp = hurt;
        int reduceNum = 0;
        // Damage spills across bars. With 102 per bar and 30 left in the current one, a hit of 50
        // empties it, starts a fresh 102 bar and leaves 82. When the count drops to 1, the
        // remainder is added to that last bar.
        while (m_curBannerNum > 0 && hp > 0)
        {
            if (m_curBannerHp >= hp)
            {
                m_curBannerHp -= hp;
                hp = 0;
            }
            else
            {
                hp -= m_curBannerHp;
                m_curBannerHp = m_oneBannerHp;
                reduceNum++;
                m_curBannerNum--;
                if (m_curBannerNum == 1)
                {
                    m_curBannerHp += m_reHp;
                }
            }
        }
        // Fraction of the current bar left, capped at 1 because the last bar can hold more than
        // one bar's worth.
        float angle = (float)m_curBannerHp / (float)m_oneBannerHp;
        if (angle > 1)
        {
            angle = 1;
        }
    }

    public void ShowRewardPanel()
    {
        m_window.HideWinPanel();

        // Four card awards and three display awards are cached for GetAwardByIndex and
        // GetShowAwardByIndex, which return 0 for an index past the end.
        awardArray = new int[]
        {
            m_levelTable.cardAward1,
            m_levelTable.cardAward2,
            m_levelTable.cardAward3,
            m_levelTable.cardAward4
        };

        showArray = new int[]
        {
            m_levelTable.cardShowAward1,
            m_levelTable.cardShowAward2,
            m_levelTable.cardShowAward3
        };
        m_window.ShowRewardPanel();
    }

    //使用血食
    public void UseBloodFood()
    {
        int HP = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);
        int HPORIGINAL = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);

        // Food is used only with uses left and the hero below max health, so a hero at full health
        // consumes nothing.
        if (m_allBlood > 0 && HP < HPORIGINAL)
        {
            m_allBlood--;
            m_useBlood++;
            if (m_bloodItem != null)
            {
                AudioManager.PlaySound(AudioEnum.EAT_DRAG, m_window.transform, 1f);
                bool used = ItemUseManager.UseItem(m_bloodItem, 1);
                if (used)
                {
                    // Broadcasting the health message makes Init's handler ChangeHp refresh the
                    // window.
                    Messenger.Broadcast(120012u);
                }
            }

            m_window.ChangeBloodFood(m_allBlood);
            // On levels whose starType23 is 1, reaching the starNum2 or starNum3 use count costs
            // one star each: with thresholds 1 and 2, the first food leaves 2 stars and the second
            // leaves 1.
            if (m_levelTable.starType23 == 1)
            {
                if (m_useBlood == m_levelTable.starNum3 || m_useBlood == m_levelTable.starNum2)
                {
                    m_curStar--;
                    m_window.ChangeStarList(m_curStar);
                }
            }
        }
    }

    public void AddStarAward(int id, int num)
    {
        ItemDataManager.Instance.AddAllItemByID(id, num);
    }

    public void SetWindowActive(bool active)
    {
        if (m_window != null)
        {
            m_window.gameObject.SetActive(active);
        }
    }

    public void EndNewGuide()
    {
        if (m_window != null)
        {
            m_window.ResetNewGuide();
        }
    }

    public void ShowLosePanel()
    {
        if (m_window != null)
        {
            m_window.ShowLosePanel();
        }
    }

    public void SetLoseTimes()
    {
    }

    public void ShowGift()
    {
        //新手引导
        if (m_levelTable.type == 1 && m_levelTable.section == 1 && m_levelTable.index < 3)
        {
            return;
        }

        if (Singleton<SDKManager>.Instance.FailShowGift())
        {
            GiftBagControl.Instance.OpenFailBagWin();   
        }

    }

    public void StartStarThreeAnim(float time)
    {
        if (m_window != null)
        {
            m_window.StartStarThreeAnim(time);
        }
    }

    public void StopStarThreeAnim()
    {
        if (m_window != null)
        {
            m_window.StopStarThreeAnim();
        }
    }

    public bool IsOver()
    {
        return m_isOver;
    }

    public int GetStars()
    {
        return m_curStar;
    }

    //获得星宿奖励
    private void GetStarAward()
    {
        // Cleared first so a new win doesn't merge with an earlier one; 1 to 3 stars add that many
        // award ids, and any other star count grants nothing.
        m_winDrop.Clear();
        List<int> awards = new List<int>();
        switch (m_curStar)
        {
            case 1:
                awards.Add(m_levelTable.starAward1);
                break;
            case 2:
                awards.Add(m_levelTable.starAward1);
                awards.Add(m_levelTable.starAward2);
                break;
            case 3:
                awards.Add(m_levelTable.starAward1);
                awards.Add(m_levelTable.starAward2);
                awards.Add(m_levelTable.starAward3);
                break;
        }

        for (int i = 0; i < awards.Count; i++)
        {
            List<DropManager.DropItem> dropItems = DropManager.Instance.GetDrop(awards[i]);
            SetAwardList(dropItems);
        }
    }

    void SetAwardList(List<DropManager.DropItem> awards)
    {
        // Merges by item ID: an ID already present adds its Num to the existing entry, and a new
        // one is appended, so two drops of one ID with 3 and 2 give a single entry of 5.
        for (int i = 0; i < awards.Count; i++)
        {
            //比对物品是否存在
            int itemIndex = -1;
            for (int j = 0; j < m_winDrop.Count; j++)
            {
                if (awards[i].ID == m_winDrop[j].ID)
                {
                    itemIndex = j;
                    break;
                }
            }
            //物品存在
            if (itemIndex > -1)
            {
                m_winDrop[itemIndex].Num += awards[i].Num;
            }
            else
            {
                m_winDrop.Add(awards[i]);
            }
        }
    }

    public int GetAwardByIndex(int index)
    {
        // awardArray and showArray are set only by ShowRewardPanel, which must run before these
        // lookups.
        if (index < awardArray.Length)
        {
            return awardArray[index];
        }
        return 0;
    }

    public int GetShowAwardByIndex(int index)
    {
        if (index < showArray.Length)
        {
            return showArray[index];
        }
        return 0;
    }

    public List<DropManager.DropItem> GetWinDropItems()
    {
        return m_winDrop;
    }

    public int GetFloor()
    {
        return m_floor;
    }

    public void SetAutoFightBtn(bool bl)
    {
        m_window.HideAutoFightBtn(bl);
    }

    public bool ShowRewardVip()
    {
        return true;
    }

    public bool IsShowLosePanel()
    {
        // The first two section-1 levels of type 1 skip the lose panel; ShowGift returns early for
        // the same levels.
        if (m_levelTable.type == 1 && m_levelTable.section == 1 && m_levelTable.index < 3)
        {
            return false;
        }
        return true;
    }
}

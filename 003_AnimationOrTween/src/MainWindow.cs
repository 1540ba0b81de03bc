/*
 * Runs the main screen: it shows the player's currencies and VIP level, wires every menu button to
 * one click dispatcher and decides which popup, if any, appears when the screen becomes active. In
 * Awake the instance registers with MainWindowManager, attaches listeners and effects. OnOpen
 * fills the labels, arrows, gift bag icons and red points and then sets mIsOpenActiveFlag. The
 * next OnActive uses that flag to run the new-player guide check and hero auto-selection once. It
 * then picks a sign-in, gift bag or fashion-expiry popup and clears the flag. SetBuyButtonState
 * stores a job in mNeedJumpPro, which the buy-character button later reads to choose between a
 * gift bag window and a direct purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cmd;
/// <summary>
/// 主窗口界面
/// </summary>
public class MainWindow : WindowBase
{
    // 大礼包个数
    private const int GIFT_BAG_NUM = 5;

    //战斗按钮
    public GameObject FightBtn;
    public GameObject ShopBtn;
    public GameObject PlayerBtn;
    public GameObject SettingBtn;
    public GameObject WeaponBtn;
    public GameObject EquipBtn;
    public GameObject SkillBtn;
    public GameObject PetBtn;
    public GameObject GrowBtn;
    public GameObject FiveBtn;
    //extreme
    public GameObject ExtremeBtn;
    //New Year
    public GameObject NewYearBtn;
    //Battle
    public GameObject BattleGiftBtn;
    public GameObject ExchangeBtn;
    public GameObject WeiXinBtn;
    public GameObject FashionBtn;
    /// <summary>
    /// HideGiftBag reads entries 0 through 6 and finds one by its tag "gift" plus the type number,
    /// so this list needs at least seven entries whose order and tags match the scene layout.
    /// </summary>
    public List<GameObject> GiftBagList;
    public GameObject GotoBattleBtn;
    //客服
    public GameObject CallBtn;
    public GameObject VipBtn;

    public GameObject AddStrenthBtn;
    public GameObject AddDiamondBtn;
    public GameObject AddGoldBtn;

    public GameObject LeftArrow;
    public GameObject RightArrow;
    public GameObject AvatarCollider;

    //上下左右Widget的位置
    public Transform Bottom;
    public Transform Left;
    public Transform Head;

    //Label控件
    public UILabel VipLabel;
    public UILabel FightLabel;
    public UILabel StrengthLabel;
    public UILabel DiamondLabel;
    public UILabel GoldLabel;
    public UILabel LevelNameLabel;

    public UIWidget TopWidget;


    public GameObject PlayerRedPoint;
    public GameObject WeaponRedPoint;
    public GameObject EquipRedPoint;
    public GameObject SkillRedPoint;
    public GameObject GotoBattleRedPoint;
    public GameObject VipRedPoint;

    public TweenScale WeaponScale;
    public TweenScale EquipScale;
    public TweenScale SkillScale;
    public TweenScale GotoBattleScale;

    //购买角色
    public GameObject BuyCharacterPanel;
    public GameObject BuyCharacterButton;
    public GameObject BuyLabels;
    public GameObject JumpLabel;
    public UISprite BuyCoinSprite;
    public UISprite LockSprite;
    public UILabel BuyCoinLabel;

    /// <summary>
    /// Counts gift bag windows that OnActive opened automatically for this instance; the play-start
    /// case is allowed only while it is below 1, and win-triggered openings also raise it.
    /// </summary>
    private int mGiftBagAutoOpenTime;

    /// <summary>
    /// Set true at the end of OnOpen and cleared at the end of OnActive, so the guide check and
    /// hero auto-selection run only on the first activation after an open.
    /// </summary>
    private bool mIsOpenActiveFlag = false;
    /// <summary>
    /// Job id chosen by the last SetBuyButtonState call; -1 until then, and ButtonsClick ignores
    /// the buy button while it is not positive. Hiding the panel does not reset it.
    /// </summary>
    private int mNeedJumpPro = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="MainWindow"/> class.
    /// </summary>
    public MainWindow()
    {

    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void Awake()
    {
        // The base class sets up first, then this instance is handed to the MainWindowManager
        // singleton, which OnOpen, InitArrow and InitLevelName call into.
        base.Awake();
        Singleton<MainWindowManager>.Instance.SetWindow(this);
        this.AddButtonListeners();
        this.AddEffects();
        // 暂隐藏微信
        WeiXinBtn.SetActive(false);
    }

    /// <summary>
    /// Adds the effects.
    /// </summary>
    private void AddEffects()
    { 
        // Each call passes an effect id, an offset, the shared CommonMethodMgr.UIScaleFit value
        // and a parent object; the returned reference is only held in this local and is replaced
        // by the next call. Left receives two effects.
        Effect effect;

        effect = Effect.CreateEffect(8026001, new Vector3(0, -2f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, BattleGiftBtn);
        effect = Effect.CreateEffect(8026004, new Vector3(-8f, 20f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, GrowBtn);
        effect = Effect.CreateEffect(8026002, new Vector3(0f, 0f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, FiveBtn);

        effect = Effect.CreateEffect(8026003, new Vector3(-2f, 38f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, ExtremeBtn);
        effect = Effect.CreateEffect(8026044, new Vector3(0f, 0f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, NewYearBtn);
        effect = Effect.CreateEffect(8026012, new Vector3(333f, 43f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, Bottom.gameObject);
        effect = Effect.CreateEffect(8026005, new Vector3(0f, 0f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, Head.gameObject);
        effect = Effect.CreateEffect(8026023, new Vector3(6f, -149f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, Left.gameObject);
        effect = Effect.CreateEffect(8026034, new Vector3(-2f, 148f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, Left.gameObject);
        effect = Effect.CreateEffect(8026043, new Vector3(-2f, 10f, 0f), CommonMethodMgr.UIScaleFit, Vector3.zero, FashionBtn);
    }

    /// <summary>
    /// 战前武器虚报错误
    /// 清除所有以前的战前武器
    /// </summary>
    private void reset()
    {
        // Writes 0 into the fight-prep weapon attribute of every hero in the player's list; an
        // empty list leaves nothing to do.
        List<Hero> herolist = Player.Instance.GetHeroList();
        int num = herolist.Count;
        for (int i = 0; i < num; i++)
        {
            herolist[i].CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHT_PREP_WEAPON, 0);
        }
    }

    /// <summary>
    /// 添加按钮消息
    /// </summary>
    private void AddButtonListeners()
    {
        // Every menu button shares ButtonsClick, which tells the sender apart by comparing hash
        // codes, so a new button needs both a line here and a branch there. The avatar collider
        // gets its own click and drag handlers instead.
        UIEventListener.Get(this.FightBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.ShopBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.PlayerBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.SettingBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.WeaponBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.ExtremeBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.NewYearBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.BattleGiftBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.PetBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.GotoBattleBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.GrowBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.FiveBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.EquipBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.SkillBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.ExchangeBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.WeiXinBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.FashionBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.CallBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.VipBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.AddStrenthBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.AddDiamondBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.AddGoldBtn).onClick = this.ButtonsClick;
        UIEventListener.Get(this.LeftArrow).onClick = this.ButtonsClick;
        UIEventListener.Get(this.RightArrow).onClick = this.ButtonsClick;
        UIEventListener.Get(this.BuyCharacterButton).onClick = this.ButtonsClick;
        UIEventListener.Get(this.AvatarCollider).onClick = this.AvatarClick;
        UIEventListener.Get(this.AvatarCollider).onDrag = this.AvatarDrag;
    }

    /// <summary>
    /// 初始化label
    /// </summary>
    private void InitLabel()
    {
        // ChangeVip also refreshes the strength label, so that label is written twice during this
        // call.
        this.ChangeVip();
        this.ChangeFight();
        this.ChangeGold();
        this.ChangeStrenth();
        this.ChangeDiamond();
        this.InitLevelName();
    }

    /// <summary>
    /// 初始化角色按钮
    /// </summary>
    private void InitArrow()
    {
        Singleton<MainWindowManager>.Instance.InitArrow();
    }

    /// <summary>
    /// 根据当前已经开启的
    /// </summary>
    private void InitGiftBag()
    {
        // Gift types 1 to GIFT_BAG_NUM (5) are cast to GiftType and each bought one is hidden; for
        // i = 5 the call stops at HideGiftBag's range check.
        for (int i = 1; i <= GIFT_BAG_NUM; i++)
        {
            if (GiftBagControl.Instance.IsGiftBagBought((GiftType)i))
            {
                this.HideGiftBag(i);
            }
        }
    }

    /// <summary>
    /// Changes the vip.
    /// </summary>
    public void ChangeVip()
    {
        // Besides the VIP number this refreshes the strength label through ChangeStrenth.
        this.VipLabel.text = Player.Instance.VipLevel.ToString();
        this.ChangeStrenth();
    }

    /// <summary>
    /// Changes the fight.
    /// </summary>
    public void ChangeFight()
    {
        this.FightLabel.text = Player.Instance.TotalFighting.ToString();
    }

    /// <summary>
    /// Changes the strenth.
    /// </summary>
    public void ChangeStrenth()
    {
        // Shows current power over maximum stamina, e.g. 30 power with MaxStamina 60 gives
        // "30/60".
        this.StrengthLabel.text = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power).ToString() + "/" + Player.Instance.MaxStamina;
    }

    /// <summary>
    /// Changes the gold.
    /// </summary>
    public void ChangeGold()
    {
        this.GoldLabel.text = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold).ToString();
    }

    /// <summary>
    /// Changes the diamond.
    /// </summary>
    public void ChangeDiamond()
    {
        // Diamonds are stored as MoneyType.Zuan, the same type AddDiamondBtn passes to the coin
        // window.
        this.DiamondLabel.text = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Zuan).ToString();
    }

    /// <summary>
    /// Inits the name of the level.
    /// </summary>
    public void InitLevelName()
    {
        Singleton<MainWindowManager>.Instance.InitLevelName();
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public void CreateCharacter()
    {
    }

    #region gift bag page

    /// <summary>
    /// 即将隐藏的礼包类型
    /// </summary>
    /// <param name="giftType">Gift type.</param>
    public void HideGiftBag(int giftType)
    {
        // Only types 1 to 4 are handled. The loop hides the first active entry tagged "gift" plus
        // the type and then moves every later entry; entries before it keep their place, and if no
        // tag matches nothing moves.
        if (giftType < 1 || giftType > 4)
        {
            return;
        }
        bool hided = false;
        // The bound of 7 is fixed and does not come from GiftBagList.Count.
        for (int i = 0; i < 7; i++)
        {
            if (!hided)
            {
                if (GiftBagList[i].tag.Equals("gift" + giftType) && GiftBagList[i].activeSelf)
                {
                    GiftBagList[i].SetActive(false);
                    hided = true;
                    // Skips the shift branch for the entry just hidden, so only entries after it
                    // move.
                    continue;
                }
            }
            else
            {
                //如果开启下一个，则位置稍微移动一下
                Vector3 pos = GiftBagList[i].transform.localPosition;
                // Positions are compared with exact float equality, so they must match these
                // values exactly. (-52,143) moves to (70,-77), (-150,143) moves to (-52,-77) and
                // (70,143) stays. Any other entry rises 110, e.g. (70,-187) becomes (70,-77).
                if (pos.x == -52f && pos.y == 143f)
                {
                    GiftBagList[i].transform.localPosition = new Vector3(70f, -77f, pos.z);
                }
                else if (pos.x == -150f && pos.y == 143f)
                {
                    GiftBagList[i].transform.localPosition = new Vector3(-52f, -77f, pos.z);
                }
                else if (pos.x == 70f && pos.y == 143f)
                {
                    continue;
                }
                else
                {
                    GiftBagList[i].transform.localPosition = new Vector3(pos.x, pos.y + 110f, pos.z);
                }
            }
        }
    }

    /// <summary>
    /// Wraps checkGuide and drops its bool so the method can be cast to the parameterless void
    /// Callback delegate.
    /// </summary>
    private void voidCheckGuide()
    {
        checkGuide();
    }

    /// <summary>
    /// 第一关结束时打开大礼包
    /// </summary>
    private void openGiftBagAfterLevel1()
    {
        // Hands the gift bag window the next available gift type, false and voidCheckGuide as its
        // argument array.
        WindowManager.OpenWindow((int)WindowType.GiftBagWindow,
            new object[] { GiftBagControl.Instance.GetNextAvailableGiftType, false, (Callback)voidCheckGuide});
    }

    #endregion

    /// <summary>
    /// 进行组件的激活
    /// </summary>
    public override void OnActive()
    {
        base.OnActive();

        
        //打开第一关后的特殊处理
        bool isGuidingProcess = Singleton<NewGuideManager>.Instance.IsGuiding;
        bool isWarFinish_level1 = false;
        // This block runs only once per OnOpen, because the flag is cleared at the end of
        // OnActive.
        if (this.mIsOpenActiveFlag)
        {
            if (isWarFinish_level1)
            {
                // Invoke finds the method by its name string after 0.1 seconds, so renaming
                // openGiftBagAfterLevel1 would break this without a compile error.
                Invoke("openGiftBagAfterLevel1", 0.1f);
            }
            else
            {
                isGuidingProcess = this.checkGuide();
            }

            //处理自动选择没开启的英雄
            Singleton<MainAvatarManager>.Instance.AutoSelectUnActivedHero();
        }

        //如果战斗结束的时候没有弹出礼包，则需要弹出
        //在新手引导没完成，或者新手引导进行中都不打开
        //过掉的关卡不打开
        if (isWarFinish_level1 || isGuidingProcess || !Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish)
        {
        }
        else
        {
            //如果刚开始游戏，还没开始玩，则先不弹出大礼包
            if (Singleton<LevelManager>.Instance.GetMaxSectin() == 1 && Singleton<LevelManager>.Instance.GetMaxLevel() == 1)
            {
                // Returning here also skips HideWeapons, the Mimi buy check, clearing
                // mIsOpenActiveFlag and RefreshLabel while the highest section and level are both
                // 1.
                return;
            }

            // A non-empty sign-in list takes priority, and no gift bag or fashion popup is opened
            // on that activation.
            List<int> signPage = CommonMethodMgr.CheckSigninPageState();
            if (signPage.Count > 0)
            {
                Invoke("openSigninWin", 0.1f);
            }
            else
            {
                // The play-start case needs SDK permission and no earlier automatic opening; the
                // win case needs SDK permission and the win flag set by GiftBagControl.
                bool playStart = Singleton<SDKManager>.Instance.FirstShowGift()
                    //游戏一启动：最多显示1次
                    && mGiftBagAutoOpenTime < 1;
                //赢后
                bool winShow = Singleton<SDKManager>.Instance.WinShowGift()
                    && GiftBagControl.Instance.IsShouldShowWinGiftBag;
                if (playStart || winShow)
                {
                    // The win flag and the counter are updated right away, although the window
                    // opens only 0.1 seconds later through the name-based Invoke.
                    Invoke("openNextGiftBag", 0.1f);
                    GiftBagControl.Instance.IsShouldShowWinGiftBag = false;
                    mGiftBagAutoOpenTime++;
                }
                else
                {
                    //每次进入主界面打开时， 检查是否有当前可显示但过期时间已近到期的时装
                    //如果有则弹窗提示
                    List<int> clothItems = new List<int>();
                    // Fashions with a negative TimeOut are skipped. The others run
                    // CheckEquipActive first so that IsActive is current, and every inactive one
                    // is listed together in a single FashionOutofDateWindow.
                    List<Equipment> allClothes = ItemDataManager.Instance.GetAllFashions();
                    int allClothesCount = allClothes.Count;
                    for (int i = 0; i < allClothesCount; i++)
                    {
                        if (allClothes[i].TimeOut < 0)
                        {
                            continue;
                        }
                        allClothes[i].CheckEquipActive();

                        //未激活状态
                        if (allClothes[i].IsActive == false)
                        {
                            clothItems.Add(allClothes[i].ItemID);
                        }
                    }

                    if (clothItems.Count > 0)
                    {
                        WindowManager.OpenWindow((int)WindowType.FashionOutofDateWindow, new object[] { clothItems });
                    }
                }
            }
        }

        // Runs on each activation that does not return early above.
        Singleton<MainAvatarManager>.Instance.HideWeapons();
        //检查是否可以购买角色
        int jobid = Singleton<MainAvatarManager>.Instance.CurHeroID;
        Hero hero = Player.Instance.GetSpecificHero(jobid);
        // Only Mimi is offered for purchase from here, when its enable attribute is not 1;
        // GetSpecificHero must return a hero for the current id, since its attribute is read
        // without a check.
        if (jobid == (int)JobType.JobType_Mimi && hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) != 1)
        {
            this.SetBuyButtonState(true, (int)JobType.JobType_Mimi);
        }

        //再次打开需要激活
        mIsOpenActiveFlag = false;
        // Clearing the flag first means a later activation without a new OnOpen skips the guide
        // block.
        Singleton<MainAvatarManager>.Instance.RefreshLabel();

     }

    /// <summary>
    /// 窗口失去激活
    /// </summary>
    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    /// <summary>
    /// 窗口打开时初始化
    /// </summary>
    /// <param name="args">Arguments.</param>
    public override void OnOpen(object[] args)
    {
        // Labels, arrows and gift bag icons are refreshed before the red points, and the flag is
        // set last so the following OnActive treats this as a fresh open.
        base.OnOpen(args);
        this.InitLabel();
        this.InitArrow();
        this.InitGiftBag();
        Singleton<MainWindowManager>.Instance.ChangePlayerRed();
        Singleton<MainWindowManager>.Instance.ChangeWeaponRed();
        Singleton<MainWindowManager>.Instance.ChangeEquipRed();
        Singleton<MainWindowManager>.Instance.ChangeSkillRed();
        Singleton<MainWindowManager>.Instance.ChangeVipRed();
        mIsOpenActiveFlag = true;
    }

    /// <summary>
    /// 第一关进度太过，弹引导
    /// </summary>
    private void openGuideLevel1()
    {
        // Called from checkGuide at level 1 once IsLevel_One_Opened is already set.
        Singleton<NewGuideManager>.Instance.Check(4, 0.2f, 1);
    }

    private void openNextGiftBag()
    {
        // Reached only through the name-based Invoke in OnActive.
        GiftBagControl.Instance.OpenNextBagWin();
    }

    private void delaySetAutoOpenTime()
    {
    }

    private void openSigninWin()
    {
        // Reached only through the name-based Invoke in OnActive.
        WindowManager.OpenWindow((int)WindowType.SigninWindow);
    }

    /// <summary>
    /// 检测新手引导是否开始执行        
    /// </summary>
    /// <returns><c>true</c>, if guide was checked, <c>false</c> otherwise.</returns>
    private bool checkGuide()
    {
        // Returns true only when a Check call reports that a guide started. It returns false past
        // section 1, after guide 10 is finished, at level 1 and at any level other than 2, 3 or 5.
        int level = Singleton<LevelManager>.Instance.GetMaxLevel();
        int section = Singleton<LevelManager>.Instance.GetMaxSectin();
        bool bStart = false;

        // 第二章以后不需要新手引导
        if (section > 1)
        {
            return false;
        }

        // 强制走完后不需要新手引导
        if(Singleton<NewGuideManager>.Instance.IsFinishGuide(10))
        {
            return false;
        }

        if (level == 1)
        {
            // The first pass at level 1 only sets the flag; the guide opens on a later pass, e.g.
            // on the next open after the flag was set. This branch never sets bStart, so it
            // returns false.
            if (Singleton<NewGuideManager>.Instance.IsLevel_One_Opened)
            {
                this.openGuideLevel1();
            }
            else
            {
                Singleton<NewGuideManager>.Instance.IsLevel_One_Opened = true;
            }
        }
        else if (level == 2)
        {
            // Tries guides 1, then 8, then 5, stopping at the first that starts.
            bStart = Singleton<NewGuideManager>.Instance.Check(1, 0, 1);
            if (!bStart)
            {
                bStart = Singleton<NewGuideManager>.Instance.Check(8, 0, 1);
                if (!bStart)
                {
                    bStart = Singleton<NewGuideManager>.Instance.Check(5, 0, 1);
                }
            }
        }
        else if (level == 3)
        {
            // Tries guide 2 and falls back to guide 15.
            bStart = Singleton<NewGuideManager>.Instance.Check(2, 0, 1);
            if (!bStart)
            {
                bStart = Singleton<NewGuideManager>.Instance.Check(15, 0, 1);
            }
        }
        else if(level == 5)
        {
            // Needs GetItemFromID to return an item for this id and at least one section in
            // GetSectionData; guide 10 is tried only when the item count is positive and the first
            // section has a hard level with id above 0.
            int itemCount = ItemDataManager.Instance.GetItemFromID(1043610).ItemCount;
            int hardLevelID = 0;
            if (Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels.Count > 0)
            {
                hardLevelID = Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels[0];
            }

            //boss 战打完
            if (itemCount > 0 && hardLevelID > 0)
            {
                bStart = Singleton<NewGuideManager>.Instance.Check(10, 0, 1);
            }
        }

        return bStart;
    }

    /// <summary>
    /// 是否禁用战斗按钮
    /// </summary>
    /// <param name="state"></param>
    public void SetGotoBattleButtonState(bool state)
    {
        this.GotoBattleBtn.SetActive(state);
    }

    /// <summary>
    /// 关闭置灰角色头像功能
    /// </summary>
    public void HideBuyCharacterPanel()
    {
        // The avatar collider is switched off as well, so the avatar takes no clicks or drags
        // until SetBuyButtonState(false) turns it back on.
        this.AvatarCollider.SetActive(false);
        this.BuyCharacterPanel.SetActive(false);
    }

    /// <summary>
    /// 出现购买角色按钮
    /// </summary>
    /// <param name="active"></param>
    /// <param name="jobid"></param>
    public void SetBuyButtonState(bool active, int jobid)
    {
        // With active true the panel is shown and set up for the job, but the collider is left as
        // it was; with false the collider returns and the panel hides. An unknown job shows the
        // panel unconfigured and keeps the previous mNeedJumpPro.
        if (active)
        {
            this.BuyCharacterPanel.SetActive(true);

            switch (jobid)
            {
                case (int)JobType.JobType_Bubu:
                    {
                        // Bubu, Lele and ZhuZhuXia show the jump label instead of a price, and
                        // ButtonsClick sends them to a gift bag window.
                        BuyLabels.SetActive(false);
                        JumpLabel.SetActive(true);
                        LockSprite.spriteName = "mainwin_jh_role_rock_small";
                        // After the sprite name changes, MakePixelPerfect resizes the widget to
                        // the new sprite's native size before it is positioned.
                        LockSprite.MakePixelPerfect();
                        LockSprite.transform.localPosition = new Vector3(0, -60, 0);
                        mNeedJumpPro = (int)JobType.JobType_Bubu;
                        break;
                    }
                case (int)JobType.JobType_Lele:
                    {
                        BuyLabels.SetActive(false);
                        JumpLabel.SetActive(true);
                        // Lele uses the larger lock sprite at y 10; the other jobs use the small
                        // one at y -60.
                        LockSprite.spriteName = "mainwin_jh_role_rock";
                        LockSprite.MakePixelPerfect();
                        LockSprite.transform.localPosition = new Vector3(0, 10, 0);
                        mNeedJumpPro = (int)JobType.JobType_Lele;
                        break;
                    }
                case (int)JobType.JobType_ZhuZhuXia:
                    {
                        BuyLabels.SetActive(false);
                        JumpLabel.SetActive(true);
                        LockSprite.spriteName = "mainwin_jh_role_rock_small";
                        LockSprite.MakePixelPerfect();
                        LockSprite.transform.localPosition = new Vector3(0, -60, 0);
                        mNeedJumpPro = (int)JobType.JobType_ZhuZhuXia;
                        break;
                    }
                case (int)JobType.JobType_Mimi:
                    {
                        BuyLabels.SetActive(true);
                        JumpLabel.SetActive(false);
                        LockSprite.spriteName = "mainwin_jh_role_rock_small";
                        LockSprite.MakePixelPerfect();
                        LockSprite.transform.localPosition = new Vector3(0, -60, 0);

                        RoleskillTable roletable = TableManager.GetTableData((int)TableID.RoleskillTableID, jobid) as RoleskillTable;
                        // The price turns red only when it is strictly greater than the balance,
                        // e.g. price 100 with balance 80 is red, and with balance 100 it is white.
                        if (roletable.buyCurrencyNum > ItemDataManager.Instance.GetPlayerMoneyNum(roletable.buyCurrencyType))
                        {
                            BuyCoinLabel.color = Color.red;
                        }
                        else
                        {
                            BuyCoinLabel.color = Color.white;
                        }
                        BuyCoinLabel.text = roletable.buyCurrencyNum.ToString();
                        // The icon follows the table's currency type, so the label and icon always
                        // describe the same currency.
                        BuyCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)roletable.buyCurrencyType);
                        mNeedJumpPro = (int)JobType.JobType_Mimi;
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            this.AvatarCollider.SetActive(true);
            this.BuyCharacterPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 当窗口关闭的时候
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Gos to battle
    /// </summary>
    public void GoBattle()
    {
    }

    /// <summary>
    /// 点击Avatar
    /// </summary>
    private void AvatarClick(GameObject obj)
    {
        // The clicked object is ignored; the manager handles the avatar itself.
        Singleton<MainAvatarManager>.Instance.ClickMainAvator();
    }

    /// <summary>
    /// 拖动Avatar
    /// </summary>
    private void AvatarDrag(GameObject obj, Vector2 delta)
    {
        // Only the horizontal drag delta is used, to rotate the avatar.
        Singleton<MainAvatarManager>.Instance.RotateMainAvatar(delta.x);
    }

    /// <summary>
    /// 按钮点击消息
    /// </summary>
    /// <param name="obj">Object.</param>
    private void ButtonsClick(GameObject obj)
    {
        // The button sound plays for every click before dispatching.
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        // The chain compares this hash with each button's in turn and stops at the first match.
        int objHash = obj.GetHashCode();

        if (objHash == this.FightBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.LevelWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_BATTLE_BUTTON);

        }
        else if (objHash == this.EquipBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.EquipsWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_EQUIP_BUTTON);
            // Equip, skill, hero and weapon clicks also store their screen tag in
            // SDKManager.BuyWay after the window opens.
            Singleton<SDKManager>.Instance.BuyWay = AnalyticsEvent.EQUIP_GUI;
        }
        else if (objHash == this.SkillBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.SkillUpgradeWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_BUTTON);
            Singleton<SDKManager>.Instance.BuyWay = AnalyticsEvent.SKILL_GUI;
        }
        else if (objHash == this.PlayerBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.CharacterWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_BUTTON);
            Singleton<SDKManager>.Instance.BuyWay = AnalyticsEvent.HERO_GUI;
        }
        else if (objHash == this.WeaponBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.WeaponWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_ARM_BUTTON);
            Singleton<SDKManager>.Instance.BuyWay = AnalyticsEvent.ARM_GUI;
        }
        else if (objHash == this.ShopBtn.GetHashCode())
        {
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_BUTTON);
            WindowManager.OpenWindow((int)WindowType.ShopWindow);
        }
        else if (objHash == this.SettingBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.SettingWindow);
        }

        else if (objHash == this.GrowBtn.GetHashCode())
        {
            // Grow opens Super, BattleGift opens Battle, Five opens FiveGuard, Extreme opens
            // Supreme and NewYear opens Activity.
            GiftBagControl.Instance.OpenGiftBagWin(GiftType.Super);
        }
        else if (objHash == this.BattleGiftBtn.GetHashCode())
        {
            GiftBagControl.Instance.OpenGiftBagWin(GiftType.Battle);
        }
        else if (objHash == this.FiveBtn.GetHashCode())
        {
            GiftBagControl.Instance.OpenGiftBagWin(GiftType.FiveGuard);
        }
        else if (objHash == this.ExtremeBtn.GetHashCode())
        {
            GiftBagControl.Instance.OpenGiftBagWin(GiftType.Supreme);
        }
        else if (objHash == this.NewYearBtn.GetHashCode())
        {
            GiftBagControl.Instance.OpenGiftBagWin(GiftType.Activity);
        }
        else if (objHash == this.ExchangeBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.ExchangeWindow);
        }
        else if (objHash == this.WeiXinBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.WeiXinWindow);
        }
        else if (objHash == this.FashionBtn.GetHashCode())
        {
            // Fashion and VIP both open the shop window, passing the page to show as the argument.
            WindowManager.OpenWindow((int)WindowType.ShopWindow, new object[] { ShopPage.FashionPage});
        }
        else if (objHash == this.VipBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.ShopWindow, new object[] { ShopPage.VipPage });
        }
        else if (objHash == this.AddStrenthBtn.GetHashCode())
        {
            Singleton<MainWindowManager>.Instance.AddStrengthClick();
        }
        else if (objHash == this.AddGoldBtn.GetHashCode())
        {
            // When ShowPopup is true the coin window opens with PayWay set to "main"; otherwise
            // the SDK purchase runs directly. The diamond branch follows the same pattern.
            if (Singleton<SDKManager>.Instance.ShowPopup())
            {
                Singleton<SDKManager>.Instance.PayWay = "main";
                WindowManager.OpenWindow((int)WindowType.NotEnoughCoinWindow, new object[] { MoneyType.Gold });
            }
            else
            {
                Singleton<SDKManager>.Instance.BuyGoldMoney();
            }
        }
        else if (objHash == this.AddDiamondBtn.GetHashCode())
        {
            if (Singleton<SDKManager>.Instance.ShowPopup())
            {
                Singleton<SDKManager>.Instance.PayWay = "main";
                WindowManager.OpenWindow((int)WindowType.NotEnoughCoinWindow, new object[] { MoneyType.Zuan });
            }
            else
            {
                Singleton<SDKManager>.Instance.BuyDiamodMoney();
            }
        }
        else if (objHash == this.LeftArrow.GetHashCode())
        {
            Singleton<MainWindowManager>.Instance.LeftArrowClick();
        }
        else if (objHash == this.RightArrow.GetHashCode())
        {
            Singleton<MainWindowManager>.Instance.RightArrowClick();
        }
        else if (objHash == this.GotoBattleBtn.GetHashCode())
        {
            WindowManager.OpenWindow((int)WindowType.GotoBattleWindow);
            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_BATTLE);
        }
        else if (objHash == this.BuyCharacterButton.GetHashCode())
        {
            // Acts on the job stored by the last SetBuyButtonState. The gift bag jobs use the same
            // types as FiveBtn, ExtremeBtn and GrowBtn, and Mimi is bought directly.
            if (mNeedJumpPro > 0)
            {
                switch (mNeedJumpPro)
                {
                    case (int)JobType.JobType_Bubu:
                        {
                            WindowManager.OpenWindow((int)WindowType.GiftBagWindow, new object[] { GiftType.FiveGuard });
                            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_MAIN_DAIDAI);
                            break;
                        }
                    case (int)JobType.JobType_Lele:
                        {
                            WindowManager.OpenWindow((int)WindowType.GiftBagWindow, new object[] { GiftType.Supreme });
                            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_MAIN_CHAOREN);
                            break;
                        }
                    case (int)JobType.JobType_ZhuZhuXia:
                        {
                            WindowManager.OpenWindow((int)WindowType.GiftBagWindow, new object[] { GiftType.Super });
                            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_MAIN_ZHUZHUXIA);
                            break;
                        }
                    case (int)JobType.JobType_Mimi:
                        {
                            Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_MAIN_FEIFEI);
                            RoleskillTable roletable = TableManager.GetTableData((int)TableID.RoleskillTableID, (int)JobType.JobType_Mimi) as RoleskillTable;
                            Singleton<SDKManager>.Instance.PayWay = "main";
                            // The hero is activated, reported and confirmed only when UseCoin
                            // reports a successful payment; on failure this branch does nothing
                            // more, and the panel is not hidden here either way.
                            if (CommonMethodMgr.UseCoin((MoneyType)(roletable.buyCurrencyType), roletable.buyCurrencyNum))
                            {
                                Player.Instance.UpdateCharacterActive((int)JobType.JobType_Mimi);
                                Singleton<SDKManager>.Instance.DoHeroEvent((int)JobType.JobType_Mimi);
                                WindowManager.OpenWindow((int)WindowType.BuyCharacterSucessWindow, new object[] { (int)JobType.JobType_Mimi });
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        else if (objHash == this.CallBtn.GetHashCode())
        {
            // Opens a confirm popup whose text is SettingWin.Phone at size 30; OK runs CallPhone
            // with a null argument.
            PopupWindow pwin = PopupWindow.Open();
            pwin.setTile(Localization.Get("Call_Title"));
            pwin.setContext(SettingWin.Phone);
            pwin.setOkLabel(Localization.Get("Confirm"));
            pwin.setCancelLabel(Localization.Get("Cancel"));
            pwin.setContextSize(30);

            pwin.setOkCallBack(CallPhone, null);
        }
    }

    private void CallPhone(object obj)
    {
        // The callback argument is ignored, and the number is read again from SettingWin.Phone.
        Singleton<SDKManager>.Instance.CallPhone(SettingWin.Phone);
    }
}

/*
 * The level-select window, which shows one section map at a time. Awake registers the window with
 * LevelManager and builds the section-id-to-LevelMap dictionary from children named Map_<id>. The
 * first OnOpen then fills every map with its levels, star counts and server data through
 * initWindow. Setting SelectSection is the single path for switching sections, and it refreshes
 * the title, arrows, star label, visible map, panel and award button. curState holds the normal or
 * hard mode chosen with the buttons and carries over across section changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class LevelWindow : WindowBase
{
    public GameObject BackBtn;
    public GameObject AwardBtn;
    public GameObject AwardBtnInStartPop;
    public GameObject NormalBtn;
    public GameObject HardBtn;
    public GameObject LeftBtn;
    public GameObject RightBtn;

    public UILabel TitleLabel;
    public UILabel AwardLable;
    public UILabel AwardLableInStartPop;
    public UISprite AwardSprite;
    public UISprite AwardSpriteInStartPop;

    public GameObject HeadNum;
    public UILabel HeadNumLabel;

    public Effect mAwardEffect;
    public Effect mAwardEffectInStartPop;

    public LevelAward AwardPanel;
    public LevelStartPop StartPopup;

    public Dictionary<int, LevelMap> Maps
    {
        get
        {
            return maps;
        }
    }

    UISprite NormalSprite;
    UISprite HardSprite;

    Dictionary<int, LevelMap> maps = new Dictionary<int, LevelMap>();

    int preSection;
    int selectSection;
    /// <summary>
    /// The setter saves the old section first, because changeMapActive uses preSection to hide the
    /// old map. Every refresh indexes maps[selectSection], so the value must be a key in maps.
    /// </summary>
    public int SelectSection
    {
        get
        {
            return selectSection;
        }
        set
        {
            preSection = selectSection;
            selectSection = value;
            changeTitleLabel();
            setArrowState();
            changeAwardLable();
            changeMapActive();
            ChangeViewState();
            ChangeAwardBtn();
        }
    }

    LevelMap.State curState;

    bool isInit = false;

    Effect curleveleffect;


    protected override void Awake()
    {
        base.Awake();
        Singleton<LevelManager>.Instance.SetWindow(this);
        UIEventListener.Get(BackBtn).onClick += BackBtnClick;
        UIEventListener.Get(LeftBtn).onClick += LeftBtnClick;
        UIEventListener.Get(RightBtn).onClick += RightBtnClick;
        UIEventListener.Get(NormalBtn).onClick += NormalBtnClick;
        UIEventListener.Get(HardBtn).onClick += HardBtnClick;
        UIEventListener.Get(AwardBtn).onClick += AwardBtnClick;
        UIEventListener.Get(AwardBtnInStartPop).onClick += AwardBtnClick;
        NormalSprite = NormalBtn.transform.FindChild("ButtonSprite").GetComponent<UISprite>();
        HardSprite = HardBtn.transform.FindChild("ButtonSprite").GetComponent<UISprite>();

        //得到所有章节的表格数据 再设置显示的item
        maps.Clear();
        // Sections with no Map_<id> child are skipped, so maps can hold fewer entries than the
        // section table.
        foreach (TableBaseData tbd in Singleton<LevelManager>.Instance.GetSectionTable().Values)
        {
            SectionTable st = (SectionTable)tbd;

            Transform mapObj = transform.Find("Map_" + st.id.ToString());
            if (mapObj != null)
            {
                LevelMap lm = mapObj.GetComponent<LevelMap>();

                lm.setSectionId(st.id);
                lm.setTable(st);

                maps.Add(st.id, lm);
            }
        }

        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        UIEventListener.Get(BackBtn).onClick -= BackBtnClick;
        UIEventListener.Get(LeftBtn).onClick -= LeftBtnClick;
        UIEventListener.Get(RightBtn).onClick -= RightBtnClick;
        UIEventListener.Get(NormalBtn).onClick -= NormalBtnClick;
        UIEventListener.Get(HardBtn).onClick -= HardBtnClick;
        UIEventListener.Get(AwardBtn).onClick -= AwardBtnClick;
        UIEventListener.Get(AwardBtnInStartPop).onClick -= AwardBtnClick;
    }

    public override void OnActive()
    {
        base.OnActive();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        // initWindow runs once per window instance; repeating it would throw on the Add calls
        // inside LevelMap.
        if (!isInit)
        {
            initWindow();
        }

        Singleton<LevelManager>.Instance.InWindow();

        // Each open resets to normal mode. The SelectSection setter below then brings the map's
        // panel in line through ChangeViewState.
        curState = LevelMap.State.Normal;

        int maxSection = Singleton<LevelManager>.Instance.GetMaxSectin();

        // Clamps to the number of maps; for example, a furthest section of 7 with 6 maps selects
        // section 6. This relies on map ids running from 1 to maps.Count.
        if(maxSection > maps.Count)
        {
            maxSection = maps.Count;
        }

        SelectSection = maxSection;

        OpenNextLevel();
        setNormalBtnEnable(false);
        setHardBtnEnable(true);

        bool isAwardCan = maps[selectSection].IsAwardCanGet();

        // Checked before IsAutoOpen below, so switching the start popup off here suppresses it
        // during this same open.
        if (isAwardCan && Singleton<NewGuideManager>.Instance.IsFinishGuide((int)GuideEnum.AWARD_BOX) == false)
        {
            // 宝箱可领 不再弹出开始关卡弹窗
            Singleton<LevelManager>.Instance.SetStartPop(false);
        }

        // With auto-open, the popup either waits one second on a timer or opens at once. Otherwise
        // the start popup is re-enabled for later opens and the guide checks run instead.
        if (Singleton<LevelManager>.Instance.IsAutoOpen())
        {
            if (Singleton<LevelManager>.Instance.IsDelayOpen())
            {
                Singleton<LevelManager>.Instance.SetDelayPop(false);
                TimerManager.StartTimer(OpenStartPop, 1f);
            }
            else
            {
                OpenStartPop();
            }
        }
        else
        {
            Singleton<LevelManager>.Instance.SetStartPop(true);
            checkGuide();
        }

        int ms = Singleton<LevelManager>.Instance.GetMaxSectin();
        LevelMap lm;
        // The current-level effect is created once, then reparented on each open onto the normal
        // item of the furthest level. GetLevelItem throws if that level index is not registered on
        // the map.
        if (maps.TryGetValue(ms, out lm) && lm != null)
        {
            int ml = Singleton<LevelManager>.Instance.GetMaxLevel();

            LevelNormalItem lni = lm.GetLevelItem(ml);

            if (curleveleffect == null)
            {
                curleveleffect = Effect.CreateEffect(UIEffectType.Level_on, new Vector3(0, 15, 0), Vector3.one, Vector3.zero, lni.transform.gameObject);
            }
            curleveleffect.transform.parent = lni.transform;
            curleveleffect.transform.localPosition = new Vector3(0, 15, 0);
        }
        
    }

    /// <summary>
    /// cb is required; with none, nothing happens. Job ids below zero or equal to 3 call cb
    /// immediately. Ids 1, 2 and 4 map to gift types and any other id stays Battle. Battle, or a
    /// false FirstShowGift, also just calls cb; otherwise the gift window opens with cb among its
    /// arguments.
    /// </summary>
    void OpenGiftBag(Callback cb)
    {
        if (cb == null)
            return;
        int jobId = Singleton<MainAvatarManager>.Instance.GetUnActiveJobID();
        if (jobId < 0 || jobId == 3)
        {
            cb();
            return;
        }
        GiftType type = GiftType.Battle;
        switch (jobId)
        {
            case 1:
                type = GiftType.Super;
                break;
            case 2:
                type = GiftType.Supreme;
                break;
            case 4:
                type = GiftType.FiveGuard;
                break;
        }

        if (Singleton<SDKManager>.Instance.FirstShowGift() && type != GiftType.Battle)
            WindowManager.OpenWindow((int)WindowType.GiftBagWindow, new object[] { type, false, cb });
        else
            cb();
    }

    void OpenStartPop()
    {
        Singleton<LevelManager>.Instance.CheckAwardNotify();

        int ms = Singleton<LevelManager>.Instance.GetMaxSectin();
        int ml = Singleton<LevelManager>.Instance.GetMaxLevel();

        // Builds the level id from the furthest section and level. For example, ms 2 and ml 3 give
        // 5010000 + 200 + 3 = 5010203. If that row is missing, the popup is skipped.
        int levelid = 5010000 + 100 * ms + ml;

        LevelTable lt = TableManager.GetTableData((int)TableID.LevelTableID, levelid) as LevelTable;
        if (lt != null)
        {
            ShowStartPop(lt, true);
        }

        if (Singleton<NewGuideManager>.Instance.IsGuiding)
        {
            //新手引导
            Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, 4);
            Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, 5);
        }
    }

    /// <summary>
    /// When a box reward is claimable, this points the guide at the award box. Otherwise, if the
    /// furthest level is 5, it starts the GO_TO_ELITE guide, but only when the first section
    /// entry's first hard level has no stars or its hard list is empty.
    /// </summary>
    private void checkGuide()
    {
        Singleton<LevelManager>.Instance.CheckAwardNotify();
        bool isAwardCan = maps[selectSection].IsAwardCanGet();
        if (isAwardCan)
        {
            Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.AWARD_BOX, 0.2f);
        }
        else
        {
            //未打开
            if (Singleton<LevelManager>.Instance.GetMaxLevel() == 5)
            {
                int hlevel = 0;
                if (Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels.Count > 0)
                {
                    hlevel = Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels[0];
                }
                if (hlevel <= 0)
                {
                    Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.GO_TO_ELITE, 0f, 1);
                }
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void initWindow()
    {
        // Type 3 levels are skipped, and lt.section must be a key in maps or the lookup throws.
        // Every map touched is hidden here; SelectSection later shows only the selected one.
        foreach (TableBaseData tbd in Singleton<LevelManager>.Instance.GetLevelTable().Values)
        {
            LevelTable lt = (LevelTable)tbd;
            if (lt.type == 3)
            {
                continue;
            }

            LevelMap lm = maps[lt.section];

            if (lt.type == 1)
            {
                lm.setNormalItem(lt);
            }
            else if (lt.type == 2)
            {
                lm.setHardItem(lt);
            }

            lm.gameObject.SetActive(false);
        }

        // Star lists are 0-based while items are keyed from 1, so position i fills level i + 1.
        // Each map's hard unlocks are computed against the player's furthest section and level.
        foreach (Cmd.SectionDat sd in Singleton<LevelManager>.Instance.GetSectionData())
        {
            LevelMap lm = maps[sd.sectionId];
            lm.setSectionDat(sd);

            for (int i = 0; i < sd.norLevels.Count; i++)
            {
                lm.setNormalStarNum(i + 1, sd.norLevels[i]);
            }

            for (int i = 0; i < sd.hardLevels.Count; i++)
            {
                lm.setHardStarNum(i + 1, sd.hardLevels[i]);
            }

            lm.setHardItemOpen(Singleton<LevelManager>.Instance.GetMaxSectin(),
                                Singleton<LevelManager>.Instance.GetMaxLevel());
        }

        SetHeadNumActive(false);
        isInit = true;
    }

    void changeTitleLabel()
    {
        TitleLabel.text = string.Format(Localization.Get("SectionNum"), SceneTool.AlabToZh(selectSection),
            maps[selectSection].getSectionName());
    }

    void changeAwardLable()
    {
        LevelMap lm = maps[selectSection];
        // 36 is the same per-section maximum that the top tier in IsAwardCanGet checks for.
        AwardLable.text = lm.getAllStar() + "/36";
        AwardLableInStartPop.text = lm.getAllStar() + "/36";
    }

    public void ChangeAwardBtn()
    {
        bool isAwardCan = maps[selectSection].IsAwardCanGet();

        AwardBtnInStartPop.SetActive(isAwardCan);
    }

    void setArrowState()
    {
        // Only the left arrow is toggled. The right arrow stays visible, and RightBtnClick shows a
        // tip at the limits instead.
        if (selectSection == 1)
        {
            LeftBtn.SetActive(false);
        }
        else
        {
            LeftBtn.SetActive(true);
        }
    }

    void changeMapActive()
    {
        LevelMap prmap;
        // TryGetValue is used because preSection may not be a key; it starts at 0 on the first
        // set. Reselecting the same section hides its map and shows it again.
        if (maps.TryGetValue(preSection, out prmap))
        {
            prmap.gameObject.SetActive(false);
        }

        maps[selectSection].gameObject.SetActive(true);
    }

    /// <summary>
    /// Lights the furthest reached normal level on the selected map. This is skipped when the
    /// furthest section exceeds the map count; otherwise OnOpen has already selected that section.
    /// </summary>
    void OpenNextLevel()
    {
        int ms = Singleton<LevelManager>.Instance.GetMaxSectin();
        if (ms > maps.Count) return;

        int ml = Singleton<LevelManager>.Instance.GetMaxLevel();
        maps[selectSection].setNormalItemActive(ml);
    }

    /// <summary>
    /// The button for the active mode is disabled. Each mode change therefore enables one button
    /// and disables the other, switching the sprite to match.
    /// </summary>
    void setNormalBtnEnable(bool enable)
    {
        NormalBtn.GetComponent<UIButton>().isEnabled = enable;
        if (enable)
        {
            NormalSprite.spriteName = "battle_btn_normal_p";
        }
        else
        {
            NormalSprite.spriteName = "battle_btn_normal_n";
        }
    }

    void setHardBtnEnable(bool enable)
    {
        HardBtn.GetComponent<UIButton>().isEnabled = enable;
        if (enable)
        {
            HardSprite.spriteName = "battle_btn_jy_p";
        }
        else
        {
            HardSprite.spriteName = "battle_btn_jy_n";
        }
    }

    void ChangeViewState()
    {
        // Only the map's panel and head count change here; the Normal and Hard buttons already
        // match curState from OnOpen or the last mode click.
        if (curState != maps[selectSection].getOpenState())
        {
            if (curState == LevelMap.State.Normal)
            {
                maps[selectSection].showNormaiPanel();
                SetHeadNumActive(false);
            }
            else
            {
                maps[selectSection].showHardPanel();
                SetHeadNumActive(true);
            }
        }
    }

    void ChangeNormalState()
    {
        curState = LevelMap.State.Normal;
        setNormalBtnEnable(false);
        setHardBtnEnable(true);
        SetHeadNumActive(false);
        maps[selectSection].showNormaiPanel();
    }

    void ChangeHardState()
    {
        curState = LevelMap.State.Hard;
        setNormalBtnEnable(true);
        setHardBtnEnable(false);
        SetHeadNumActive(true);
        maps[selectSection].showHardPanel();
    }

    public void ShowStartPop(LevelTable lt, bool isCanStart)
    {
        StartPopup.show(lt, isCanStart);
        bool isAwardCan = maps[selectSection].IsAwardCanGet();
        Singleton<LevelManager>.Instance.ShowMainAwardBtn(!isAwardCan);
    }

    public void ShowGotoBattle(LevelTable lt)
    {

    }

    public void HideStartPop()
    {
        StartPopup.hide();
    }

    /// <summary>
    /// Type 1 updates a normal level and type 2 a hard level; level is the 1-based item key.
    /// </summary>
    public void SetStar(int section, int level, int type, int star)
    {
        LevelMap lm = maps[section];
        if (type == 1)
        {
            lm.setNormalStarNum(level, star);
        }
        else if (type == 2)
        {
            lm.setHardStarNum(level, star);
        }
    }

    /// <summary>
    /// Reapplies hard-level unlocking for one section from LevelManager's current furthest section
    /// and level.
    /// </summary>
    public void SetHardState(int section)
    {
        LevelMap lm = maps[section];
        lm.setHardItemOpen(Singleton<LevelManager>.Instance.GetMaxSectin(),
                                        Singleton<LevelManager>.Instance.GetMaxLevel());
       
    }

    /// <summary>
    /// Resets both box sprites, rechecks award notifications, and decides again whether the
    /// in-popup award button shows.
    /// </summary>
    public void CloseAwardPanel()
    {
        AwardSprite.spriteName = "battle_img_treasure_02_c";
        AwardSpriteInStartPop.spriteName = "battle_img_treasure_02_c";

        Singleton<LevelManager>.Instance.CheckAwardNotify();
        ChangeAwardBtn();
    }

    public void SetHeadNumActive(bool enable)
    {
        HeadNum.gameObject.SetActive(enable);
    }

    public void SetHeadNumLabel(int num)
    {
        HeadNumLabel.text = num.ToString();
    }

    void BackBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        WindowManager.CloseCurrentWindow();
    }

    void LeftBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        SelectSection--;
    }

    void RightBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        // The table-limit check comes first. At the last section in the table the first tip shows,
        // even when that section is also the player's furthest one.
        if (selectSection == Singleton<LevelManager>.Instance.GetMaxTableSection())
        {
            ShowArrowTip(Localization.Get("Level_Next_Section_Open"));
        }
        else if (selectSection == Singleton<LevelManager>.Instance.GetMaxSectin())
        {
            ShowArrowTip(Localization.Get("Level_Next_Section_Need"));
        }
        else
        {
            SelectSection++;
        }
    }

    void ShowArrowTip(string tip)
    {
        PopupWindow pwin = PopupWindow.Open();
        pwin.setOneBtn();

        pwin.setTile(Localization.Get("Strength_Use_Prompt"));
        pwin.setContext(tip);
        pwin.setOkLabel(Localization.Get("Confirm"));
    }

    void NormalBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_BATTLE_NORMAL);
        ChangeNormalState();
    }

    void HardBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_BATTLE_HARD);
        ChangeHardState();
    }

    public void ShowMainAwardBtn(bool isShow)
    {
        AwardBtn.SetActive(isShow);
    }

    /// <summary>
    /// Both effects are created on the first call and parented to their award buttons at the same
    /// offset. After that they are always played and shown, or stopped and hidden, together.
    /// </summary>
    public void ShowAwardEffect(bool isShow)
    {
        Vector3 pos = new Vector3(-45f, 0f, 0f);
        if (mAwardEffect == null)
        {
            mAwardEffect = Effect.CreateEffect(UIEffectType.AwardBox_open_1, pos, CommonMethodMgr.UIScaleFit, Vector3.zero, AwardBtn);
        }

        if (mAwardEffectInStartPop == null)
        {
            mAwardEffectInStartPop = Effect.CreateEffect(UIEffectType.AwardBox_open_1, pos, CommonMethodMgr.UIScaleFit, Vector3.zero, AwardBtnInStartPop);
        }

        if (isShow)
        {
            mAwardEffect.Play();
            mAwardEffectInStartPop.Play();
            mAwardEffect.gameObject.SetActive(true);
            mAwardEffectInStartPop.gameObject.SetActive(true);
        }
        else
        {
            mAwardEffect.Stop();
            mAwardEffectInStartPop.Stop();
            mAwardEffect.gameObject.SetActive(false);
            mAwardEffectInStartPop.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared by both award buttons: it swaps both box sprites, opens the award panel with the
    /// selected map's table, data and star total, and stops the box effect.
    /// </summary>
    void AwardBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_BATTLE_REWARD_BUTTON);

        AwardSprite.spriteName = "battle_img_treasure_02_o";
        AwardSpriteInStartPop.spriteName = "battle_img_treasure_02_o";
        LevelMap lm = maps[selectSection];
        AwardPanel.show(lm.getTable(), lm.getData(), lm.getAllStar());

        ShowAwardEffect(false);
    }
}

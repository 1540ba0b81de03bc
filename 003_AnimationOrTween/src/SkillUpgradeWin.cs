/*
 * Previews and upgrades hero skills: for each of five professions it builds a normal and a
 * transformed model under Widget, and the character scroll view's centre callback chooses the
 * focused profession. Focusing a profession or a skill refreshes the skill buttons, the visible
 * model, the upgrade-or-buy panel and the preview camera from table data. PlaySkill animates the
 * focused model and routes SkillCamera-tagged cameras into TextureView. m_forcusProfession (-1 for
 * none) and m_forcusSkillIndex are the shared state and must be set before UpdateButton, setCamera
 * or PlaySkill read the skill list. Holding a skill button past LONG_PRESS_DT opens a positioned
 * tips panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillUpgradeWin : WindowBase
{
    /// <summary>
    /// Normal preview models keyed by profession 1 to 5, built from the before-replacement suit and
    /// weapon; a profession whose Avatar.Create returned null gets no entry.
    /// </summary>
    private Dictionary<int, Avatar> characterModelDic = new Dictionary<int, Avatar>();
    /// <summary>
    /// Transformed models under the same keys, built from the after-replacement suit only;
    /// UpdateModel hides them all, and FinishPlaySkill shows one after a SkillType 3 skill.
    /// </summary>
    private Dictionary<int, Avatar> shapeCharacterModelDic = new Dictionary<int, Avatar>();

    public RenderTexture TextureView;
    /// <summary>
    /// -1 means no profession is focused. stopSkill acts only when this is above 0, and OnClose
    /// puts it back to -1 so the next centre callback is never skipped as a repeat.
    /// </summary>
    private int m_forcusProfession = -1;
    /// <summary>
    /// Index into the focused hero's skill list and also the position in SkillBtnList; it stays -1
    /// until the first focusSkill, which UpdateButton checks for.
    /// </summary>
    private int m_forcusSkillIndex = -1;
    /// <summary>
    /// Button index from the last press, read by doLongPress to pick both the skill and the tip
    /// position.
    /// </summary>
    private int m_pressedSkillIndex = -1;
    public CharacterScrollView CharacterSv;
    public List<SkillUpgradeCellView> SkillBtnList;
    public SkillUpgradeTipsView UpgradeTips;
    public AudioSource ASource;
    public GameObject Widget;
    public Camera SkillCamera;
    public GameObject BackGrounds;
    public GameObject CloseBtn;
    public GameObject UpgradeBtn;
    public UILabel UpgradeNeed;
    public UILabel UpgradeOrBuyLabel;
    public UISprite UpgradeNeedIcon;
    public UILabel TipsLabel;
    public GameObject TipsFrame;
    public UIButton PlaySkillBtn;
    public UILabel Label_power;

    /// <summary>
    /// Seconds a skill button must be held before Update fires doLongPress.
    /// </summary>
    private float LONG_PRESS_DT = 0.5f;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(Widget);
        InitCharacters();
        WindowInit();
    }

    private void InitCharacters()
    {
        // Professions are numbered 1 to 5, matching the RoleskillTable row ids read here and the
        // dictionary keys used everywhere else.
        for (int i = 1; i <= 5; i++)
        {
            RoleskillTable table = TableManager.GetTableData((int)TableID.RoleskillTableID, i) as RoleskillTable;
            List<int> skinList = new List<int>();
            skinList.Add(table.beforeReplaceSuitID);
            skinList.Add(table.beforeReplaceWeaponID);
            // The normal model gets id i and the shape model below gets i + 10, so the ids stay
            // distinct: profession 3 gives 3 and 13.
            GameObject role = Avatar.Create(skinList, CharacterType.Hero, i);
            if (role != null)
            {
                role.transform.parent = Widget.transform;
                role.transform.localPosition = new Vector3(-13f, 11.6f, -16f);
                role.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                if (i == 2)
                {
                    role.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    role.transform.localScale = new Vector3(1f, 1f, 1f);
                }

                // Models start hidden and UpdateModel shows only the focused one; the origin is
                // stored after placement, so it is the local position set just above.
                role.SetActive(false);
                Avatar avatar = role.GetComponent<Avatar>();
                avatar.InitSkill();
                avatar.SetOriginPosition(role.transform.localPosition);
                characterModelDic.Add(i, avatar);
            }

            List<int> shapeSkinList = new List<int>();
            shapeSkinList.Add(table.afterReplaceSuitID);
            // The shape model gets no InitSkill call, so only models in characterModelDic are
            // asked to play skills.
            GameObject shapeRole = Avatar.Create(shapeSkinList, CharacterType.Hero, i + 10);
            if (shapeRole != null)
            {
                shapeRole.transform.parent = Widget.transform;
                shapeRole.transform.localPosition = new Vector3(-13f, 11.6f, -16f);
                shapeRole.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                if (i == 2)
                {
                    shapeRole.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    shapeRole.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                shapeRole.SetActive(false);
                Avatar avatar = shapeRole.GetComponent<Avatar>();
                avatar.SetOriginPosition(shapeRole.transform.localPosition);
                shapeCharacterModelDic.Add(i, avatar);
            }
        }
    }

    private void WindowInit()
    {
        // Centring a character in the scroll view drives focus: onFocus receives that character's
        // profession number.
        CharacterSv.objectOnCenter = onFocus;

        int x = 0, y = SkillBtnList.Count;
        for (; x < y; ++x)
        {
            // Each button's Index is its list position, which is also the index into the hero's
            // skill list used by UpdateSkillViews, focusSkill and doLongPress.
            SkillBtnList[x].Index = x;
            // Press feeds the long-press timer in Update, while click focuses the skill.
            UIEventListener.Get(SkillBtnList[x].gameObject).onPress = SkillBtnPress;
            UIEventListener.Get(SkillBtnList[x].gameObject).onClick = OnSkillClick; 
        }
        SkillControl.Instance.View = this;
    }

    void onFocus(int profession)
    {
        // Re-centring the same profession leaves the focused skill and any playing preview
        // untouched.
        if (profession == m_forcusProfession)
        {
            return;
        }

        // stopSkill runs before the assignment because it stops, and unregisters from, the model
        // of the profession being left.
        stopSkill();
        m_forcusProfession = profession;
        UpdateSkillViews();
        // A newly focused profession always starts on its first skill button.
        focusSkill(0);
    }

    void stopSkill()
    {
        if (m_forcusProfession > 0)
        {
            // Unregistering keeps FinishPlaySkill from running for a skill that was cut short,
            // which would re-show the play button or swap in the shape model.
            characterModelDic[m_forcusProfession].StopSkill();
            characterModelDic[m_forcusProfession].UnRegistSkillFinish(FinishPlaySkill);
            ASource.clip = null;
        }
    }

    void setCamera()
    {
        SkillBaseAttr cmdata = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[m_forcusSkillIndex];
        // The skill's CameraID selects a CameraTable row holding the camera's local position and
        // Euler rotation; its depthOfField column is used as the field of view.
        CameraTable cameraData = TableManager.GetTableData((int)TableID.CameraTableID, cmdata.SkillTable.CameraID) as CameraTable;
        SkillCamera.gameObject.transform.localPosition = new Vector3(cameraData.xCoordinates, cameraData.yCoordinates, cameraData.zCoordinates);
        SkillCamera.gameObject.transform.localRotation = Quaternion.Euler(cameraData.xRotation, cameraData.yRotation, cameraData.zRotation);
        SkillCamera.fieldOfView = cameraData.depthOfField;
        // The play button is shown whenever a skill is focused; PlaySkill hides it again until
        // FinishPlaySkill.
        PlaySkillBtn.gameObject.SetActive(true);
        if (cmdata.SkillTable.SkillType != 3)
        {
            SkillCamera.GetComponent<SkillPreviewCamera>().Target = characterModelDic[m_forcusProfession].gameObject;
        }
        else
        {
            //变身技能没目标
            SkillCamera.GetComponent<SkillPreviewCamera>().Target = null;
        }
    }

    public void UpdateSkillViews()
    {
        foreach (var item in SkillBtnList)
        {
            // The hero's skill list needs at least as many entries as SkillBtnList, since each
            // button reads the entry at its own Index.
            item.SkillAttr = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[item.Index];
            item.updateView();
        }
    }

    public void OnSkillClick(GameObject obj)
    {
        SkillUpgradeCellView view = obj.GetComponent<SkillUpgradeCellView>();

        // Clicking the already focused skill of the focused profession does nothing, so a playing
        // preview is not interrupted.
        if (m_forcusProfession == view.SkillAttr.SkillTable.CharClass && m_forcusSkillIndex == view.Index)
        {
            return;
        }
        stopSkill();
        focusSkill(view.Index);
        AudioManager.PlaySound(AudioEnum.Button, transform,1);
    }

    void focusSkill(int skillIndex)
    {
        // Set first, because UpdateButton and setCamera both read m_forcusSkillIndex.
        m_forcusSkillIndex = skillIndex;
        for (int i = 0, n = SkillBtnList.Count; i < n; ++i)
        {
            if (i == skillIndex)
            {
                SkillBtnList[i].Focus();
            }
            else
            {
                SkillBtnList[i].Defocus();
            }

            //技能
            if (i == 0)
            {
                SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_FRIST);
            }
            else if (i == 1)
            {
                SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_SECOND);
            }
            else if (i == 2)
            {
                SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_THRID);
            }
            else if (i == 3)
            {
                SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_FOURTH);
            }
        }
        // UpdateModel also hides any shape model left visible after a SkillType 3 preview, so the
        // normal model is back before the camera targets it.
        UpdateModel();
        UpdateButton();
        setCamera();
    }

    public void PlaySkill()
    {
        // Calling UpdateModel first puts the normal model back in view, so replaying a
        // transformation skill starts from the untransformed model.
        UpdateModel();
        SkillBaseAttr cmdata = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[m_forcusSkillIndex];
        SkillTable skillData = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, cmdata.SkillID);
        characterModelDic[m_forcusProfession].PlaySkill(cmdata.SkillID);
        // stopSkill removes this callback when focus moves, and FinishPlaySkill restores the play
        // button at the end of the skill.
        characterModelDic[m_forcusProfession].RegistSkillFinish(FinishPlaySkill);
        PlaySkillBtn.gameObject.SetActive(false);
        StartCoroutine(setCameraTexture());
        // The sound comes from the SkillTable row for the skill's SkillID and plays on ASource;
        // stopSkill and OnClose clear ASource.clip.
        AudioManager.PlaySound(ASource, (AudioEnum)skillData.SoundID,false);

        //预览技能
        if (m_forcusSkillIndex == 0)
        {
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_PREVIEW_FRIST);
        }
        else if (m_forcusSkillIndex == 1)
        {
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_PREVIEW_SECOND);
        }
        else if (m_forcusSkillIndex == 2)
        {
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_PREVIEW_THRID);
        }
        else if (m_forcusSkillIndex == 3)
        {
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_SKILL_PREVIEW_FOURTH);
        }
    }

    IEnumerator setCameraTexture()
    {
        // yield return 0 defers the search by one frame, so cameras tagged SkillCamera that become
        // active after PlaySkill's calls in this frame are found.
        yield return 0;
        GameObject[] goList = GameObject.FindGameObjectsWithTag("SkillCamera");
        foreach (var go in goList)
        {
            Camera c = go.GetComponent<Camera>();
            // Every found camera renders into TextureView instead of the screen.
            c.targetTexture = TextureView;
        }
    }

    public void FinishPlaySkill()
    {
        PlaySkillBtn.gameObject.SetActive(true);
        SkillBaseAttr cmdata = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[m_forcusSkillIndex];
        // For a transformation skill (SkillType 3) the finished preview swaps the normal model for
        // the shape model, which stays visible until the next UpdateModel.
        if (cmdata.SkillTable.SkillType == 3)
        {
            characterModelDic[m_forcusProfession].gameObject.SetActive(false);
            shapeCharacterModelDic[m_forcusProfession].gameObject.SetActive(true);
        }
    }

    public void UpdateButton()
    {
        // Nothing is shown before both a profession and a skill are focused, e.g. right after
        // Awake or OnClose.
        if (m_forcusProfession < 0 || m_forcusSkillIndex < 0)
        {
            return;
        }
        SkillBaseAttr cmdata = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[m_forcusSkillIndex];
        Hero hero = Player.Instance.GetSpecificHero(m_forcusProfession);
        Label_power.text = Player.Instance.TotalFighting.ToString();
        // A positive ACTOR_ATTR_ISENABLE value selects the upgrade panel; zero or less selects the
        // buy panel, whose purchase UpgradeBtnClick completes.
        if (hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) > 0)
        {
            int levelLimit = cmdata.SkillTable.OpenLevel;
            UpgradeBtn.SetActive(false);
            TipsFrame.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            TipsLabel.gameObject.SetActive(true);
            // The checks run in order and the first match wins: SkillType 3, skill not yet enabled
            // (shows OpenLevel), max level, then not yet upgradable. Only a skill passing all four
            // gets the upgrade button.
            if (cmdata.SkillTable.SkillType == 3)
            {
                TipsLabel.text = Localization.Get("ShapeSkillShouldNotUpgrade");
                TipsLabel.fontSize = 24;
            }
            else if (!cmdata.IsEnable)
            {
                TipsLabel.text = string.Format(Localization.Get("OpenWhen"), levelLimit);
                TipsLabel.fontSize = 24;
            }
            else if (cmdata.IsMaxLevel())
            {
                TipsLabel.text = Localization.Get("MaxLevel");
                TipsLabel.fontSize = 30;
            }
            else if (!cmdata.IsMaxLevel() && !cmdata.IsCanUpgrade())
            {
                // A hero at level 12, for example, sees UpgradeWhen formatted with 13.
                TipsLabel.text = string.Format(Localization.Get("UpgradeWhen"), hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL) + 1);
                TipsLabel.fontSize = 24;
            }
            else
            {
                UpgradeBtn.SetActive(true);
                // Alpha 0 hides the tips frame while the upgrade cost is shown.
                TipsFrame.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                UpgradeNeedIcon.gameObject.SetActive(true);
                // The cost row is keyed by the next level: a skill at level 4 reads SkillupTable
                // row 5.
                SkillupTable skillUpTableData = TableManager.GetTableData((int)TableID.SkillupTableID, cmdata.SkillLevel + 1) as SkillupTable;
                UpgradeNeed.text = skillUpTableData.Moneys.ToString();
                UpgradeNeed.gameObject.SetActive(true);
				// MoneyType 2 and 1 pick the two coin icons; any other type leaves the previous
				// sprite in place.
				if (skillUpTableData.MoneyType==2)
				{
					UpgradeNeedIcon.spriteName="commmon_img_zuan";
				}else if(skillUpTableData.MoneyType==1)
				{
					UpgradeNeedIcon.spriteName="commmon_img_gold";
				}
                int curMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(skillUpTableData.MoneyType);
                // Red marks a cost the player cannot currently pay; the button stays shown either
                // way, and UseCoin decides on click.
                if (curMoneyNum < skillUpTableData.Moneys)
                {
                    UpgradeNeed.color = Color.red;
                }
                else
                {
                    UpgradeNeed.color = Color.white;
                }
                TipsLabel.gameObject.SetActive(false);
                UpgradeOrBuyLabel.text = Localization.Get("Upgrade");
            }
        }
        else
        {
            // Buy state: the frame is drawn partly transparent, and the price comes from the
            // focused profession's RoleskillTable row.
            TipsFrame.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5882353f);
            UpgradeBtn.SetActive(true);
            TipsLabel.gameObject.SetActive(false);
            UpgradeOrBuyLabel.text = Localization.Get("Buy");
			RoleskillTable roleSkillTableData = TableManager.GetTableData((int)TableID.RoleskillTableID, m_forcusProfession) as RoleskillTable;
			UpgradeNeed.text = roleSkillTableData.buyCurrencyNum.ToString();
			int rolebuyType=roleSkillTableData.buyCurrencyType;
            // Currency type 3 gets its own icon here, but UpgradeBtnClick does not spend it.
            if (rolebuyType == 2)
            {
                UpgradeNeedIcon.spriteName = "commmon_img_zuan";
            }
            else if (rolebuyType == 1)
            {
                UpgradeNeedIcon.spriteName = "commmon_img_gold";
            }
            else if (rolebuyType == 3)
            {
                UpgradeNeedIcon.spriteName = "common_img_01_rmb";
            }
            int curRolebuyMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(rolebuyType);
			if (curRolebuyMoneyNum < roleSkillTableData.buyCurrencyNum)
            {
                UpgradeNeed.color = Color.red;
            }
            else
            {
                UpgradeNeed.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Spends currency for the same two states UpdateButton shows: a skill upgrade for an enabled
    /// hero, or otherwise a purchase of the hero.
    /// </summary>
    public void UpgradeBtnClick()
    {
        Hero hero = Player.Instance.GetSpecificHero(m_forcusProfession);
        if (hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) > 0)
        {
            SkillBaseAttr skill = SkillControl.Instance.GetHeroSkill(m_forcusProfession)[m_forcusSkillIndex];
            SkillupTable skillUp = TableManager.GetTableData((int)TableID.SkillupTableID, skill.SkillLevel + 1) as SkillupTable;
            SDKManager.Instance.PayWay = "skill";
            // IsCanUpgrade is checked first, so through && the UseCoin deduction only runs for an
            // upgradable skill.
            if (skill.IsCanUpgrade() && CommonMethodMgr.UseCoin((MoneyType)skillUp.MoneyType, skillUp.Moneys))
            {
                SkillControl.Instance.UpgradeSkill(skill);
                UpdateSkillViews();
                AudioManager.PlaySound(AudioEnum.Skill_Upgrade, transform,1);
                // The effect plays on the focused button's cell; OnClose stops the effects on all
                // cells.
                SkillBtnList[m_forcusSkillIndex].PlayEffect();

                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.BUY_SKILL_UP, 1);
                    SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_COIN, skillUp.Moneys, SDKManager.Instance.BuyWay, 1);
            }
        }
        else
        {
            RoleskillTable roleSkillTableData = TableManager.GetTableData((int)TableID.RoleskillTableID, m_forcusProfession) as RoleskillTable;
            SDKManager.Instance.PayWay = "skill";
            if (roleSkillTableData.buyCurrencyType == 3)
            {
                // Currency type 3 only logs a message; nothing is spent and the character is not
                // activated.
                Debug.Log("Need RMB");
            }
            else if (CommonMethodMgr.UseCoin((MoneyType)roleSkillTableData.buyCurrencyType, roleSkillTableData.buyCurrencyNum))
            {
                // The character is activated before the scroll view, button, skills and model are
                // refreshed, so those refreshes read the new state.
                Player.Instance.UpdateCharacterActive(m_forcusProfession);
                CharacterSv.OnlyResetCharacters();
                UpdateButton();
                UpdateSkillViews();
                UpdateModel();

                SDKManager.Instance.DoHeroEvent(m_forcusProfession);
                // The success window receives the bought profession as its argument.
                WindowManager.OpenWindow((int)WindowType.BuyCharacterSucessWindow, m_forcusProfession);

                //开启角色
                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.HEROS[m_forcusProfession], 1);
                    SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, roleSkillTableData.buyCurrencyNum, SDKManager.Instance.BuyWay, 1);
            }
        }
    }

    /// <summary>
    /// Set by OnOpen so that only the first OnActive after an open does a full CharacterSv.Reset;
    /// later activations only refresh the characters.
    /// </summary>
    private bool isOpenActive = false;
    override public void OnActive()
    {
        //此处适合再次显示角色主界面的时候使用
        base.OnActive();

        if (isOpenActive)          //在本窗口中打开了其他窗口，再返回本窗口重置,避免不必要的重置
        {
            CharacterSv.Reset();
            isOpenActive = false;
        }
        CharacterSv.OnlyResetCharacters();
        
        if (m_forcusProfession > 0)
        {
            //等CharacterSv.OnlyResetCharacters();之后执行，否则会闪现不是刚查看过的角色技能
            CharacterSv.CenterOnPro(m_forcusProfession);
        }

        UpdateButton();   //等于10版里卡牌获得了新的技能保存并打开拿到技能的弹窗，所以角色主界面显示金币不对。这个问题：升级等级也是，只不过人家升级是只有一个界面没有弹窗所以就不存在这个问题
    }

    override public void OnDeactive()
    {
        //此处必须调用
        base.OnDeactive();
    }

    override public void OnOpen(object[] args)
    {
        //此处进行的处理管理窗口打开时的所有处理
        base.OnOpen(args);
        isOpenActive = true;
        // While the window is open, Widget sits at the scene root with unit scale; OnClose parents
        // it back under this window.
        Widget.transform.parent = null;
        Widget.transform.localScale = new Vector3(1f, 1f, 1f);
        Widget.SetActive(true);
        // Remembered so that checkGuide, run from OnClose, can trigger the skill-upgrade guide
        // step.
        if (NewGuideManager.Instance.IsGuiding)
        {
            mIsShouldOpenGuide = true;
        }
        // No arguments opens the full window with background and close button; any argument array
        // embeds it without them at 85% scale.
        if (args == null)
        {
            BackGrounds.SetActive(true);
            CloseBtn.SetActive(true);
            gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            BackGrounds.SetActive(false);
            CloseBtn.SetActive(false);
            gameObject.transform.localScale = new Vector3(.85f, .85f, .85f);
        }
    }

    override public void OnClose()
    {
        //此处进行的处理管理窗口关闭时的所有处理
        base.OnClose();

        Widget.SetActive(false);
        Widget.transform.parent = transform;
        // stopSkill must run before the reset, since it looks up the model through
        // m_forcusProfession; the -1 also lets the next onFocus accept any profession.
        stopSkill();
        m_forcusProfession = -1;
        foreach (var item in SkillBtnList)
        {
            item.StopEffect();
        }
        checkGuide();

        ASource.clip = null;
    }

    private void checkGuide()
    {
        // Outside the main city the flag is kept, so a later close in the main city can still use
        // it.
        if (SceneMapManager.GetSceneType() != SceneType.MainCity)
        {
            return;
        }
        if (mIsShouldOpenGuide)
        {
            // The flag is used once: it is cleared even when the max level is not 5 and no guide
            // check runs.
            mIsShouldOpenGuide = false;
			if(LevelManager.Instance.GetMaxLevel()==5)
			{
				NewGuideManager.Instance.Check((int)GuideEnum.SKILL_UPGRADE, 0, 1);
			}
        }
    }

    public void UpdateModel()
    {
        // Every shape model is hidden and only the focused profession's normal model is shown;
        // with m_forcusProfession at -1 all models end up hidden.
        foreach (KeyValuePair<int,Avatar> shapeFor in shapeCharacterModelDic)
        {
            shapeFor.Value.gameObject.SetActive(false);
        }
        for (int i = 1; i <= 5; i++)
        {
            if (characterModelDic.ContainsKey(i))
            {
                GameObject go = characterModelDic[i].gameObject;
                if (m_forcusProfession == i)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
    }

    private string getSkillIconSpriteName(int profession, int skillIndex)
    {
        // The row is profession - 1 and the column is the skill index: profession 3, skill 1 reads
        // row {2,3,1,4} at column 1 and returns "skill_img_zzx_03". A profession outside 1 to 5 or
        // an index outside 0 to 3 throws IndexOutOfRangeException.
        int[,] professioID =
        {
            {1,2,3,4 },
            {2,1,4,3 },
            {2,3,1,4 },
            {3,2,1,4 },
            {4, 3, 1, 2}
        };
        return "skill_img_zzx_0" + professioID[profession-1,skillIndex];
    }

    private bool m_isPress;
    private float m_timer;

    void SkillBtnPress(GameObject obj, bool pressed)
    {
        // Release passes false, which makes Update reset the timer, so a tap shorter than
        // LONG_PRESS_DT never opens the tips.
        m_isPress = pressed;

        SkillUpgradeCellView uiView = obj.GetComponent<SkillUpgradeCellView>();
        int index = uiView.Index;

        m_pressedSkillIndex = index;
    }

    private bool mIsShouldOpenGuide = false;
    void Update()
    {
        if (m_isPress)
        {
            // The check is strict: with 0.2 s frames the timer reads 0.4 after two frames and 0.6
            // after three, so the third frame fires.
            m_timer += Time.deltaTime;
            if (m_timer > LONG_PRESS_DT)
            {
                doLongPress();

                m_timer = 0;
                // Clearing m_isPress means one hold fires doLongPress once; showing the tips again
                // needs another press.
                m_isPress = false;
            }
        }
        else
        {
            m_timer = 0;
        }
    }

    void getTipsPos(int skillIndex, ref float x, ref float y)
    {
        // Offsets the tip from the button's local position: y moves down 80, and x moves right 200
        // for buttons 0 and 2 or 130 otherwise. A button at (10, 50) with index 1 gives (140,
        // -30).
        int yDT = -80;
        y += yDT;
        if (skillIndex == 0 || skillIndex == 2)
        {
            x += 200;
        }
        else
        {
            x += 130;
        }
    }

    void doLongPress()
    {
        // The skill is read from PlayerSkillInfo by focused profession, then pressed button, and
        // handed to the tips view before the view is positioned.
        SkillBaseAttr skill = SkillControl.Instance.PlayerSkillInfo[m_forcusProfession][m_pressedSkillIndex];
        UpgradeTips.SkillAttr = skill;

        Vector3 posInSv = SkillBtnList[m_pressedSkillIndex].transform.localPosition;
        float x = posInSv.x;
        float y = posInSv.y;
        getTipsPos(m_pressedSkillIndex, ref x, ref y);
        float z = posInSv.z;

        // The tips panel gets the adjusted x and y and the button's own z.
        UpgradeTips.Show(x,y,z);

        AudioManager.PlaySound(AudioEnum.Button, transform,1);
    }
}

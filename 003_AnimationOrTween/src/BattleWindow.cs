/*
 * Drives the battle screen's HUD: the hero's portrait, HP, MP and rage bars, a segmented boss
 * health bar, combo text, the countdown, the star rating and the win, lose, exit, reward and death
 * panels. Awake registers the window with BattleManager, so the battle code calls the public
 * Change/Show/Hide methods to push new values in. OnOpen resets the HUD and refreshes every
 * readout from Player.Instance.CurHero and GameCoreController. Update advances the battle clock,
 * hides stale combo text, drains rage while heroes are transformed, blinks the third star and
 * eases the boss bar toward the value that ChangeBoosHP last stored.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class BattleWindow : WindowBase
{
    /// <summary>
    /// Number of bar colours the boss HP sprites cycle through, before the offsets in ChangeBoosHP
    /// are added.
    /// </summary>
    private readonly int BOSS_HP_COLOR = 6;
    /// <summary>
    /// Sprite-name prefix; ChangeBoosHP and ShowBossHP append a two-digit colour index to it.
    /// </summary>
    private readonly string BOSS_HP_NAME = "battle_9bg_bossblood_";
    /// <summary>
    /// Scratch colour index for the boss bar, rewritten on every ChangeBoosHP call and read by
    /// ShowBossHP.
    /// </summary>
    private int m_curBossColor = 1;
	/// <summary>
	/// Seconds since the last combo update; ChangeComboLabel resets it to 0, and Update hides the
	/// combo display once it reaches 1.
	/// </summary>
	public float showTime = 0.0f;
	public GameObject Tips;
	public GameObject Tip;
    public UILabel TipLabel;
	#region
	public GameObject AttackBtn;
	public GameObject Skill1Btn;
	public GameObject Skill2Btn;
	public GameObject Skill3Btn;
	public GameObject Skill4Btn;
	public GameObject PauseBtn;
	public GameObject FoodBtn;
	public GameObject AutofightBtn;
    public GameObject AutoFoghtLock;
	public GameObject GoSprite;
    public Transform PropTipParent;

    public EnemyTip EnemyTipScript;

	/// <summary>
	/// One star sprite per rating slot; Awake creates a matching Effect for each, so starEffects[i]
	/// always belongs to starList[i].
	/// </summary>
	public List<UISprite> starList = new List<UISprite>();
    private List<Effect> starEffects = new List<Effect>();
    #endregion

    public UILabel FoodNumLabel;

    public BattlePanelExit Panle_Exit;
	public BattlePanelWin Panle_Win;
    public BattlePanelReward Panel_Reward;
	public BattlePanelLose Panle_Lose;
    public BattleHeroDiePanel Panel_Die;
    public BattleChangeCharacter ChararcterBattleChange;

    //获取角色的头像
    public UISprite roleImage;
    public UILabel roleName;
    public UILabel roleLevel;
    public UILabel roleHpLabel;
    public UILabel roleMpLabel;
    public UISprite roleHp;
    public UISprite roleMp;
    public UISprite roleRage;
	public UILabel roleComboLabel;

    //第一关面板
	#region
	public GameObject bossUI;
    public UISprite bossHPSprite1;
    public UISprite bossHPSprite2;
	public UISprite countDownSpr;
	
    public UILabel bossName;
    public UILabel bossHPNum;
    public UILabel timeLabel;
    #endregion

    /// <summary>
    /// Elapsed battle time in fractional seconds; Update sends only whole-second increments to
    /// BattleManager.
    /// </summary>
    private float m_updateTime;
    /// <summary>
    /// Boss HP and bar size saved by ChangeBoosHP, so Update can animate the top bar between calls.
    /// </summary>
    private float bossCurHp;
    private float bossSingleHp;
    private int bossHpIndex;
    /// <summary>
    /// While false, Update pins the top boss bar at full instead of easing it.
    /// </summary>
    private bool bossHpState;
    private Effect mRageEffect;
    /// <summary>
    /// Guards the rage-full effect so it starts once when rage reaches max, not on every ChangeRage
    /// call.
    /// </summary>
    private bool mIsPlayRageEffect;

    protected override void Awake()
    {
        base.Awake();
        // Registers this window so BattleManager can call back into the HUD.
        Singleton<BattleManager>.Instance.SetWindow(this);
        IsPlayOpenSound = false;
        AddButtonListeners();

        //初始星级
        for (int i = 0; i < starList.Count; i++)
        {
            // Each star effect is parented to its star's GameObject and kept hidden until
            // ChangeStarList uses it.
            Effect effect = Effect.CreateEffect(8026019, Vector3.zero, Vector3.one, Vector3.zero, starList[i].gameObject, true);
            starEffects.Add(effect);
            effect.gameObject.SetActive(false);
        }

        // The rage-full effect sits on the rage bar and stays hidden until ChangeRage finds rage
        // at max.
        mRageEffect = Effect.CreateEffect(8026018, Vector3.zero, Vector3.one, Vector3.zero, roleRage.gameObject, true);
        mRageEffect.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //如果战斗结束就不用增加时间
        if (!Singleton<BattleManager>.Instance.IsOver())
        {
            //增加战斗时间
            int tempTIme = (int)m_updateTime;
            // Whole seconds before and after adding the frame time are compared, so only completed
            // seconds are reported. Example: 2.9 plus 0.2 gives 3.1, floor 3 minus 2, so 1 second
            // is sent. A long frame can send more than 1.
            m_updateTime += Time.deltaTime;
            int tempIncreseTime = (int)Mathf.FloorToInt(m_updateTime) - tempTIme;
            if (tempIncreseTime > 0)
            {
                Singleton<BattleManager>.Instance.ChangeBattleTime(tempIncreseTime);
            }
        }
		
		//增加combo保持时间
		showTime += Time.deltaTime;
		// The combo display stays visible until a full second passes without ChangeComboLabel
		// being called.
		if(showTime >= 1.0f)
		{
			Mathf.Clamp(showTime,0.0f,10.0f);
            roleComboLabel.transform.parent.parent.gameObject.SetActive(false);
		}

        for (int i = 0; i < Player.Instance.BattleSequenceHero.Count; i++)
        {
            if (Player.Instance.BattleSequenceHero[i].IsShapeChangeing)
            {
                // Transformed heroes lose rage at 1 / (MechaContinueTime / 1000) per second, so
                // full rage (1.0) lasts MechaContinueTime ms. Example: 5000 ms drains 0.2 per
                // second, empty after 5 seconds.
                Player.Instance.BattleSequenceHero[i].RageValue = Mathf.MoveTowards(Player.Instance.BattleSequenceHero[i].RageValue, 0.0f, Time.deltaTime / ((float)Player.Instance.BattleSequenceHero[i].HeroSkillMgr.m_shapeSkill.mechaSkillTable.MechaContinueTime / 1000.0f));
            }
        }


        if (Player.Instance.CurHero != null)
        {
            if (Player.Instance.CurHero.IsShapeChangeing)
            {
                
                // During transformation the rage bar follows the draining RageValue; ChangeRage
                // stops writing the fill in that state.
                roleRage.fillAmount = Player.Instance.CurHero.RageValue;
            }
        }

        if (mIsStarAnim)
        {
            // RealTime.deltaTime measures the blink interval in real time rather than scaled game
            // time.
            mStarAnimUpdate += RealTime.deltaTime;

            if (mStarAnimUpdate >= mStarAnimTime)
            {
                mStarAnimUpdate = 0f;
                StarThreeAnim();
            }
        }

        if (bossHpState)
        {
            // Eases the top bar at up to one full bar per second toward the share of the current
            // segment left, using the values ChangeBoosHP stored.
            bossHPSprite1.fillAmount = Mathf.MoveTowards(bossHPSprite1.fillAmount, bossCurHp % bossSingleHp / bossSingleHp, Time.deltaTime);
        }
        else
        {
            bossHPSprite1.fillAmount = 1f;
        }

    }

    #region 按钮响应函数
    /// <summary>
    /// 增加按钮监听
    /// </summary>
    private void AddButtonListeners()
    {
        // All five attack and skill buttons share one handler; pause, food, auto-fight and the
        // lock overlay each have their own.
        UIEventListener.Get(AttackBtn).onClick = ButtonsClick;
        UIEventListener.Get(Skill1Btn).onClick = ButtonsClick;
        UIEventListener.Get(Skill2Btn).onClick = ButtonsClick;
        UIEventListener.Get(Skill3Btn).onClick = ButtonsClick;
        UIEventListener.Get(Skill4Btn).onClick = ButtonsClick;
        UIEventListener.Get(PauseBtn).onClick = ButtonPause;
        UIEventListener.Get(FoodBtn).onClick = ButtonFood;
        UIEventListener.Get(AutofightBtn).onClick = ButtonAutofight;
        UIEventListener.Get(AutoFoghtLock).onClick = ButtonAutoFightLock;
       
    }

    #endregion


    #region 系统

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
        // Result panels are hidden first, so a reopened window starts with none showing.
        Panle_Exit.gameObject.SetActive(false);
        Panle_Win.gameObject.SetActive(false);        
        Panle_Lose.gameObject.SetActive(false);
        Panel_Reward.Hide();

        bossUI.SetActive(false);
        InitFootIcon();
        ChangeHeadImage();
        ChangeHeadName();
        ChangeHeadLevel();
        ChangeHp();
        ChangeMp();
        ChangeRage();
        ChangeBoosHP();
        Singleton<BattleManager>.Instance.SetNewGuideHead();

        //时间 重置时间
        m_updateTime = 0.0f;
        Tip.SetActive(false);
        bossHpState = false;

        // Clears any clip left on the hero's audio source and turns it on for the battle; OnClose
        // disables it again unless a transformation skill is in use.
        Player.Instance.CurHero.CharacterAudioSource.clip = null;
        Player.Instance.CurHero.CharacterAudioSource.enabled = true;

        //第一关读条
        if (Singleton<BattleManager>.Instance.GetFloor() == 0)
        {
            StartBattleInit();
            Singleton<BattleManager>.Instance.ChangeBattleTime(0);

            Player.Instance.CurHero.SwitchToState(ActStateType.Idle);
            Player.Instance.CurHero.CharacterBehaviorTree.DisableBehavior();
            Player.Instance.CurHero.CharacterBehaviorTree.enabled = false;
        }
        // The button sprite is set from the saved auto-fight flag, and auto-fight is started or
        // stopped to match it.
        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.StartAutoFight();
            AutofightBtn.GetComponent<UISprite>().spriteName = "battle_btn_automatic_esc";
        }
        else
        {
            Player.Instance.CloseAutoFight();
            AutofightBtn.GetComponent<UISprite>().spriteName = "battle_btn_automatic";
        }
       
        AttackBtnMgr.SetSkill();

        for (int i = 0; i < starEffects.Count; i++)
        {
            starEffects[i].Play();
        }

        // Message 501u is broadcast only when the current hero is not transformed.
        if (!Player.Instance.CurHero.IsShapeChangeing)
        {
            Messenger.Broadcast(501u);
        }

        Player.Instance.IsBattleWindow = true;
    }

    //刷新战斗界面数据（目前只有lose界面用了）
    public void UpdateBattleUI()
    {
        // Refreshes the same readouts as OnOpen, except portrait and name, and leaves the clock
        // and panels alone.
        InitFootIcon();
        ChangeRage();
        ChangeHeadLevel();
        ChangeHp();
        ChangeMp();
        ChangeBoosHP();
    }

    public override void OnClose()
    {
        base.OnClose();

        // The prop step runs only when the battle has already ended as the window closes.
        if (Singleton<BattleManager>.Instance.IsOver())
        {
            Singleton<BattlePropManager>.Instance.LevelsEndPropRapid();                                                                     
        }

        if (!Player.Instance.CurHero.ISShapeChangeUseSkill)
        {
            Player.Instance.CurHero.CharacterAudioSource.clip = null;
            Player.Instance.CurHero.CharacterAudioSource.enabled = false;
        }

        Player.Instance.IsBattleWindow = false;

        for (int i = 0; i < starEffects.Count; i++)
        {
            starEffects[i].Play();
        }
    }
    #endregion

    #region 按钮相应函数
    public void ButtonPause(GameObject go)
    {
        //点击播放声音
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        // Pausing also turns off auto-fight, before BattleManager pauses the battle.
        Player.Instance.CloseAutoFight();
        //暂停游戏

        Singleton<BattleManager>.Instance.PauseBattle();
    }

    private void ButtonFood(GameObject go)
    {        
        Singleton<BattleManager>.Instance.UseBloodFood();
    }
    /// <summary>
    /// 初始化药水图标
    /// </summary>
    void InitFootIcon()
    {        
        // The food button's icon is taken from the item that ItemDataManager.GetMaxBooldItem
        // returns.
        CommonItem item = ItemDataManager.Instance.GetMaxBooldItem();
        FoodBtn.GetComponent<UISprite>().spriteName = CommonMethodMgr.GetItemIconFormId(item.ItemID);
    }
    private void ButtonAutofight(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        // The flag is flipped first; the sprite and the auto-fight start or stop both follow its
        // new value.
        Player.Instance.IsAutoFight = !Player.Instance.IsAutoFight;

        if (Player.Instance.IsAutoFight)
        {
            AutofightBtn.GetComponent<UISprite>().spriteName = "battle_btn_automatic_esc";
        }
        else
        {
            AutofightBtn.GetComponent<UISprite>().spriteName = "battle_btn_automatic";
        }

        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.StartAutoFight();
        }
        else
        {
            Player.Instance.CloseAutoFight();
        }        
    }

    private void ButtonAutoFightLock(GameObject go)
    {
        // Clicking the lock overlay pauses the battle and opens window 3008 on the VIP page of the
        // shop.
        Singleton<BattleManager>.Instance.PauseBattle();
        WindowManager.OpenWindow(3008, new object[] { ShopPage.VipPage,false});
    }
    #endregion

    #region 更新战斗界面
    public void ChangeNewGuideHead()
    {
        // A fixed portrait and localized name replace the current hero's head; ChangeHeadImage and
        // ChangeHeadName restore it.
        roleImage.spriteName = "common_imgo_tiequanhu_n";
        roleName.text = Localization.Get("tieyahu");
    }

    /// <summary>
    /// 更新头像
    /// </summary>
   public void ChangeHeadImage()
   {
        roleImage.spriteName = CommonMethodMgr.GetHeadSprite(Player.Instance.CurHero.JobID, 1);
   }

    /// <summary>
    /// 更新名称
    /// </summary>
   public void ChangeHeadName()
   { 
        roleName.text = Player.Instance.CurHero.CharacterAttribute.CharacterName;
   }

    /// <summary>
    /// 更新等级
    /// </summary>
   public void ChangeHeadLevel()
   {
        roleLevel.text = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL).ToString();
   }

    /// <summary>
    /// 生命值的显示
    /// </summary>
   public void ChangeHp()
   {
        // Attributes are stored at ten times the shown value, so the label scales by 0.1. Example:
        // 1234/5000 reads "123.4/500".
        int nowHp = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);
        int maxHp = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);

        if (nowHp <= 0)
        {
            nowHp = 0;
        }

        roleHpLabel.text = nowHp * 0.1f + "/" + maxHp * 0.1f;
        roleHp.fillAmount = (float)nowHp / (float)maxHp;

        // A dead hero always shows 0 HP and an empty bar, whatever the attribute still holds.
        if (Player.Instance.CurHero.Dead)
        {
            roleHpLabel.text = 0 + "/" + maxHp * 0.1f;
            roleHp.fillAmount = 0f;
        }

        // The final fill, after the dead override, is passed on to the character-switch panel.
        ChararcterBattleChange.UpdateHeroHP(roleHp.fillAmount);
   }

    /// <summary>
    /// 魔法值的显示
    /// </summary>
   public void ChangeMp()
   {
        int now = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP);
        int max = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_MANA_MAX);

        // Same 0.1 display scale as ChangeHp.
        roleMpLabel.text = now*0.1f + "/" + max * 0.1f;
        roleMp.fillAmount = (float)now / (float)max;
   }

    /// <summary>
    /// 怒气的显示
    /// </summary>
   public void ChangeRage()
   {
        int now = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE);
        int max = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX);

        // At or above max the effect is shown and played once; dropping below max hides and stops
        // it and resets the guard.
        if (now >= max)
        {
            if (!mIsPlayRageEffect)
            {
                mIsPlayRageEffect = true;
                mRageEffect.gameObject.SetActive(true);
                mRageEffect.Play();
            }
        }
        else
        {
            mIsPlayRageEffect = false;
            mRageEffect.gameObject.SetActive(false);
            mRageEffect.Stop();
        }

        // RageValue holds rage as a 0..1 fraction; it is written here only while not transformed,
        // because Update drains it during transformation.
        if (!Player.Instance.CurHero.IsShapeChangeing)
        {
            roleRage.fillAmount = (float)now / (float)max;
            Player.Instance.CurHero.RageValue = roleRage.fillAmount;
        }
   }


    //改变英雄当前怒气值
   public void ChangeHeroRage()
   {
        int now = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE);
        int max = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX);

        // Unlike ChangeRage, this sets the fill without the rage effect or the transformation
        // check.
        roleRage.fillAmount = (float)now / (float)max;
   }

   public void ShowBossHP(string name,int num)
   {
        // The boss bar appears only when there is a target enemy; the multiplier text shows num as
        // given.
        if (GameCoreController.Instance.TargetEnemy != null)
        {
            bossUI.SetActive(true);
            bossName.text = name;
            bossHPNum.text = "X" + num;

            bossHPSprite1.spriteName = BOSS_HP_NAME + m_curBossColor.ToString("D2");       
            bossHPSprite1.fillAmount = 1;
        }
        else
        {
            bossUI.SetActive(false);
        }
   }

   public void ChangeBoosHP()
   {
       if (GameCoreController.Instance.IsHasBoss())
       {
            int curHp = GameCoreController.Instance.BossEnemy.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);
            var oneSingleHP = GameCoreController.Instance.BossEnemy.MonsterTable.SingleHPLimit;
            var baseSingleHP = GameCoreController.Instance.BossEnemy.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);

            // Integer division splits the boss's max HP into SingleHPLimit equal bars. This needs
            // max HP to be at least SingleHPLimit, or singleHP is 0 and the next line divides by
            // zero.
            var singleHP = baseSingleHP / oneSingleHP;
            // Each bar holds singleHP, and the bar count rounds up. Example: max 1000,
            // SingleHPLimit 5 gives singleHP 200; curHp 650 gives 649 / 200 + 1 = 4 bars.
            int hp = (curHp - 1) / singleHP + 1;
            // At full HP the count is capped at SingleHPLimit, since a remainder can add a bar.
            // Example: max 1001, limit 5 gives singleHP 200, and (1000)/200 + 1 = 6 is cut to 5.
            if (curHp == baseSingleHP)
            {
                hp = oneSingleHP;
            }

            // Colours cycle with the bar count. Example: hp 4 gives 4 % 6 = 4, so the top sprite
            // is "06" and the one below is "05". hp 6 gives 0, so the top is "02" and the one
            // below wraps to "07", the colour of the hp 5 bar.
            m_curBossColor = hp % BOSS_HP_COLOR;

            // The bar beneath is drawn only while more than one bar remains.
            bossHPSprite2.enabled = hp > 1;

            m_curBossColor = m_curBossColor + 2;  
            bossHPSprite1.spriteName = BOSS_HP_NAME + m_curBossColor.ToString("D2");
            m_curBossColor = m_curBossColor - 1;
            bossHPSprite2.spriteName = BOSS_HP_NAME + (m_curBossColor == 1 ? BOSS_HP_COLOR + 1 : m_curBossColor).ToString("D2");
          
            // The last bar uses colour "01", and when two remain the lower sprite shows that "01"
            // bar.
            if (hp == 1)
            {
                bossHPSprite1.spriteName = BOSS_HP_NAME + "01";
            }
            if (hp == 2)
            {
                bossHPSprite2.spriteName = BOSS_HP_NAME + "01";
            }

            // When the bar count changes, the top bar restarts full, so Update drains the new
            // segment from the top.
            if (bossHpIndex != hp)
            {
                bossHPSprite1.fillAmount = 1f;
            }
            

            if (curHp == baseSingleHP)
            {
                bossHPSprite1.fillAmount = 1f;
            }
            else
            {
                // Below full HP the values go to Update, which eases the fill. Example: 650 % 200
                // / 200 = 0.25.
                bossCurHp = curHp;
                bossSingleHp = singleHP;
                bossHpState = true;
            }

            // The multiplier counts the bars beneath the top one, so 4 bars reads "X3".
            bossHPNum.text = "X" + (hp - 1);
            bossName.text = GameCoreController.Instance.BossEnemy.MonsterTable.Name;
            // The boss bar stays shown only while the boss has HP left.
            bossUI.SetActive(curHp > 0);
            bossHpIndex = hp;
       }
       else
       {
           bossUI.SetActive(false);
       }
   }
   /// <summary>
   /// combo
   /// </summary>
   /// <param name="attr"></param>
   public void ChangeComboLabel(BattleWordAttr attr)
   {
       StringBuilder builder = new StringBuilder();
       // A zero value leaves the text empty, but the combo display is still shown and its
       // animation replayed.
       if (attr.value != 0)
       {
            // For CharacterIncrease, the integer code of WordType.Character goes first.
            if (attr.type == WordType.CharacterIncrease)
            {
                builder.Append((int)WordType.Character);
            }
		    // Each digit is preceded by the type's integer code. Example: value 25 gives code,
		    // '2', code, '5'.
		    for(int i = 0,length = attr.value.ToString().Length; i < length; ++i)
		    {
                builder.Append((int)attr.type);
                builder.Append(attr.value.ToString()[i]);
		    }
       }
		
		// Resetting showTime keeps the display up for another second.
		showTime = 0.0f;
        roleComboLabel.transform.parent.parent.gameObject.SetActive(true);
        roleComboLabel.text = builder.ToString();
        // Stopping first restarts the animation from the beginning when combos come quickly.
        roleComboLabel.GetComponent<Animation>().Stop();
        roleComboLabel.GetComponent<Animation>().Play();
   }

   public void ChangeTimeLabel(string time)
   {       
        timeLabel.text = time;        
   } 
   #endregion

   public void ChangeStarList(int star)
   {
        for (int i = 0; i < starList.Count; i++)
        {
            // Stars below the rating stay lit; each star above it plays its effect and is hidden
            // 0.3 s later by SetStarFalse, with its index passed as the timer argument.
            if (i < star)
            {
                starList[i].gameObject.SetActive(true);
                starList[i].spriteName = "battle_img_star";
            }
            else
            {
                starEffects[i].gameObject.SetActive(true);
                starEffects[i].Play();
                TimerManager.StartTimer(SetStarFalse, 0.3f, i);
            }
        }
   }

    private void SetStarFalse(object arg)
   {
        // The argument must be the boxed int star index that ChangeStarList passes.
        int index = (int)arg;
        starList[index].gameObject.SetActive(false);
        starEffects[index].gameObject.SetActive(false);
   }
   #region ChangeBloodFood

    public void ChangeBloodFood(int num)
   {
        FoodNumLabel.text = num.ToString();        
   }

    public void ChangeCountDown(int str)
    {
        // 0 to 5 shows a countdown sprite at 86x92; 0 uses a different sprite at 220x74; any other
        // value hides it.
        if (str <= 5 && str >= 0)
        {
            countDownSpr.enabled = true;
            countDownSpr.spriteName = "fight_img_djs_0" + str;
            countDownSpr.SetDimensions(86, 92);
            if (str == 0)
            {
                countDownSpr.spriteName = "fight_img_time";
                countDownSpr.SetDimensions(220, 74);
            }
        }
        else
        {
            countDownSpr.enabled = false;
        }
    }

   public void ShowExitPanel()
   {
       Panle_Exit.gameObject.SetActive(true);
   }

   public void HideExitPanel()
   {
       Panle_Exit.gameObject.SetActive(false);
   }

   public void ShowWinPanel()
   {
       // The win panel opens 3 seconds later; WaitForSeconds counts scaled game time.
       StartCoroutine(waitShowWinPanel());
   }

   IEnumerator waitShowWinPanel()
   {
       yield return new WaitForSeconds(3.0f);
       Panle_Win.Open();
   }

   public void HideWinPanel()
   {
       Panle_Win.Hide();
   }

   public void ShowHeroDiePanel()
   {
       Panel_Die.gameObject.SetActive(true);
       Panel_Die.Show();

       // Stops the Player.ChangeCharacter timer while the death panel is up.
       TimerManager.StopTimer(Player.Instance.ChangeCharacter);
   }

   public void HideDiePanel()
   {
       Panel_Die.gameObject.SetActive(false);
   }

   public void ShowLosePanel()
   {
       // Resets the battle-sequence attributes and plays the loss music before the lose panel
       // shows.
       Player.Instance.ResetBattleSequenceAttr();
       AudioManager.PlayMusic(AudioEnum.Settle_Lost, false);
       Panle_Lose.Show();
   }

   public void HideLosePanel()
   {
       Panle_Lose.gameObject.SetActive(false);

   }

   public void ShowRewardPanel()
   {
       Panel_Reward.Show();
   }

   public void HideRewardPanel()
   {
       Panel_Reward.Hide();
   }

   #endregion

   public void SetNewGuide()
   {
       // Hides the clock, food, auto-fight, pause and character-switch controls for the guided
       // battle; ResetNewGuide shows them again in the same order.
       timeLabel.transform.parent.gameObject.SetActive(false); //timestr
       FoodBtn.transform.parent.gameObject.SetActive(false);
       AutofightBtn.SetActive(false);
       PauseBtn.SetActive(false);
      ChararcterBattleChange.gameObject.SetActive(false);

       Singleton<BattleManager>.Instance.SetAutoFightBtn(false);
   }

    public void ResetNewGuide()
   {
       timeLabel.transform.parent.gameObject.SetActive(true); //timestr
        FoodBtn.transform.parent.gameObject.SetActive(true);
        AutofightBtn.SetActive(true);
        PauseBtn.SetActive(true);
       ChararcterBattleChange.gameObject.SetActive(true);


        Singleton<BattleManager>.Instance.SetAutoFightBtn(true);
   }

   public void ShowPropTipInfo(string str)
   {
       // Tips come from TipsManager's pool and are parented under PropTipParent with scale reset,
       // because the pooled object may have been used elsewhere.
       TipsManager.PropTipInfo info = TipsManager.Pop();
       info.CatObject.transform.parent = PropTipParent;
       info.CatObject.transform.localScale = Vector3.one;
       // Both tweens are reset before playing forward, so a reused tip fades and moves again from
       // its start.
       info.TwAlpha.ResetToBeginning();
       info.TweenPos.ResetToBeginning();

       info.TwAlpha.PlayForward();
       info.TweenPos.PlayForward();

       info.Label.text = str;

       // The final true adds the callback as one-shot, so each use returns the tip to the pool
       // once and does not pile up callbacks.
       EventDelegate.Add(info.TwAlpha.onFinished, delegate ()
       {
           TipsManager.Push(info);
       }, true);
   }

   public void ShowGOSprite()
   {
        // Points the enemy indicator at the first monster in the scene table, so that list must
        // hold at least one entry.
        EnemyTipScript.TargetPosition = SceneMapManager.SceneTableData.Monsters[0].Position;
        GoSprite.SetActive(true);
   }

   private bool mIsStarAnim;
   private float mStarAnimUpdate;
   private float mStarAnimTime;

   public void StartStarThreeAnim(float time)
   {
           // Starts Update blinking the third star every `time` seconds, counted in real time.
           mIsStarAnim = true;
           mStarAnimTime = time;
           mStarAnimUpdate = 0f;
   }

    public void StopStarThreeAnim()
   {
       mIsStarAnim = false;
       // Stopping always leaves the third star visible, whatever the blink state.
       starList[2].gameObject.SetActive(true);
   }

   private void StarThreeAnim()
   {
       // Toggles the third star, so starList must hold at least three entries.
       if (starList[2].gameObject.activeSelf)
       {
           starList[2].gameObject.SetActive(false);
       }
       else
       {
           starList[2].gameObject.SetActive(true);
       }
   }

   public void ShowFightUp(int value1,int value2)
   {
   }


    //btn的点击相应函数
   void ButtonsClick(GameObject obj)
   {
   }

    void StartBattleInit()
    {
        // Called only from OnOpen on floor 0, to set up the character-switch panel.
        ChararcterBattleChange.DataInit();
    }

    public void EnableAutoFightBtn()
    {
        AutofightBtn.GetComponent<UISprite>().color = Color.white;
        // The collider and the lock overlay change together: enabled means clickable with no lock,
        // disabled means no clicks and the lock shown.
        AutofightBtn.GetComponent<BoxCollider>().enabled = true;
        NGUITools.SetActive(AutoFoghtLock,false);
    }

    public void DisableAutoFightBtn()
    {
        AutofightBtn.GetComponent<UISprite>().color = Color.white;
        AutofightBtn.GetComponent<BoxCollider>().enabled = false;
        NGUITools.SetActive(AutoFoghtLock, true);
    }

    public void HideAutoFightBtn(bool state)
    {
        // Shows or hides both the button and its lock overlay together.
        AutofightBtn.SetActive(state);
        NGUITools.SetActive(AutoFoghtLock, state);
    }

    public void ShowTip(string str)
    {
        Tip.SetActive(true);
        // Both tweens restart each time, so a new tip plays in full even if the last one is still
        // running.
        Tip.GetComponent<TweenPosition>().ResetToBeginning();
        Tip.GetComponent<TweenPosition>().PlayForward();
        Tip.GetComponent<TweenColor>().ResetToBeginning();
        Tip.GetComponent<TweenColor>().PlayForward();
        
        // When the colour tween finishes, the tip is hidden again.
        EventDelegate.Add(Tip.GetComponent<TweenColor>().onFinished, delegate ()
        {
           Tip.SetActive(false);

        });

        TipLabel.text = str;
    }
}

/*
 * Drives one battle button, either the normal attack or a skill. A normal-attack press attacks at
 * once and then every 0.05 s until release. A skill press attacks once if the skill is ready and
 * enabled. For a shape-change skill it also hides the camera and UI, pauses enemies and schedules
 * ChangeModle. Each frame, Update advances the cooldown display and toggles the blank sprite and
 * the shared change particle effect by MP or rage cost. AttackBtnMgr binds skills through
 * SetSkill.
 */
using UnityEngine;
public class AttackBtn : MonoBehaviour 
{
	[HideInInspector] public Transform CatcheTrans;
	[HideInInspector] public GameObject CatcheGo;
	
	public UISprite m_blankMpSpr;
	public UISprite m_iconSpr;
	public UISprite m_coolSpr;
	public UISprite m_lcokSpr;
	public UILabel m_coolLab;
	public UILabel m_enableLevelLab;
	public bool IsNormalAttack = false;
	BoxCollider m_box;
	/// <summary>
	/// Gate that blocks a second shape change. It is cleared after a successful shape attack and
	/// set again by OpenBox after the mecha continue time, or by SetSkill.
	/// </summary>
	bool isChanage = true;
	Skill m_skill;

	float m_interval;
	/// <summary>
	/// Seconds of cooldown elapsed, driven by Update and shown by SkillCool. SkillUnCool and Reset
	/// set it back to zero.
	/// </summary>
	float m_timeLapsed;
	int m_CDtime;

	float m_skillCurentCD;
	TweenScale tweenscale;
	
	
	void Awake()
	{
		CatcheTrans = transform;
		CatcheGo = gameObject;
		m_box = GetComponent<BoxCollider>();
		tweenscale = GetComponent<TweenScale>();
		// Only skill buttons register the lock click that shows the skill's opening level.
		if(!IsNormalAttack) UIEventListener.Get(m_lcokSpr.gameObject).onClick = ButtonLock;
	}
	
	public void OnPress(bool pressed)
	{
		// Once the battle is over, the method returns before handling either a press or a release.
		if (Singleton<BattleManager>.Instance.IsOver())
			return;
		if (pressed && Player.Instance.CurHero != null)
		{
			if (IsNormalAttack)
			{
				Player.Instance.CurHero.NormalAttack();
				// Repeating timer that calls LongPress every 0.05 s while the button is held. It
				// is stopped on release or in OnDisable.
				TimerManager.StartTimer(LongPress,0.05f,true);
			   if (tweenscale != null)
			   {
			   	  tweenscale.ResetToBeginning();
			      tweenscale.PlayForward();
			   }
			}
			else
			{
				if(m_skill.IsReady && m_skill.Enable)
				{
					if(Singleton<NewGuideManager>.Instance.IsGuiding)
					{
						Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.BATTLE_OP);
					}
                    if(m_skill.mechaSkillTable != null && m_skill.mechaSkillTable.MechaSkillType == (int)SkillType.Shape)
                    {
                       if(!Player.Instance.CurHero.IsPhantom && isChanage)
                       {
	                       // The screen transition starts only if Attack reports that the skill
	                       // fired.
	                       if(Player.Instance.CurHero.Attack(m_skill.SkillID))
	                       {
		                       if (tweenscale != null)
		                       {
		                  	      tweenscale.ResetToBeginning();
		                          tweenscale.PlayForward();
		                       }
		                       // While this flag is true, AnimationTipManager ignores stat tip
		                       // requests.
		                       Player.Instance.CurHero.ISShapeChangeUseSkill = true;
                               MainCamera.Instance.Camera.enabled = false;
                               WindowManager.CloseAllWindow();
                               WindowManager.Instance.CommonPannel.gameObject.SetActive(false);
                               GameCoreController.Instance.PauseAllEnemy();
                               // ChangeModle undoes these steps after MechaEffectiveTime
                               // milliseconds, e.g. 2500 gives 2.5 s.
                               TimerManager.StartTimer(ChangeModle,m_skill.mechaSkillTable.MechaEffectiveTime/1000f);
		                       isChanage = false;
		                       Singleton<BattleManager>.Instance.BianTime++;
	                       }
                       }
                    }
                    else
                    {
					    if(Player.Instance.CurHero.Attack(m_skill.SkillID))
					    {
					       if (tweenscale != null)
					       {
					       	  tweenscale.ResetToBeginning();
					          tweenscale.PlayForward();
					       }
					    }
                    }
				}
			}
		}
		
		if(!pressed)
		{
			// Release stops the repeat timer that matches the button kind.
			if(IsNormalAttack)TimerManager.StopTimer(LongPress);
			else TimerManager.StopTimer(LongCombo);
		}
	}

	void OpenBox ()
	{
		isChanage = true;
	}
 
	private void ChangeModle()
	{
		// Restores the camera, the common panel and the battle window, then swaps the hero to the
		// mecha character and its skill. It schedules OpenBox and the hero's return after
		// MechaContinueTime milliseconds.
		Player.Instance.CurHero.IsShapeChangeing = true;
        MainCamera.Instance.Camera.enabled = true;
        WindowManager.Instance.CommonPannel.gameObject.SetActive(true);
        WindowManager.OpenWindow((int)WindowType.GameBattleWin,typeof(GameObject),true);
        Player.Instance.CurHero.ChangePhantom(m_skill.mechaSkillTable.MechaRepleaceCharacterID,m_skill.mechaSkillTable.MechaRepleaceMode);
        Player.Instance.CurHero.ChangePhantomSkill(m_skill);
        if(m_coolSpr != null)m_coolSpr.fillAmount = 1;
        m_skillCurentCD = m_timeLapsed;
        Player.Instance.CurHero.ISShapeChangeUseSkill = false;
        AttackBtnMgr.Instance.ParticleSystemChange.Stop();
        TimerManager.StartTimer(OpenBox,m_skill.mechaSkillTable.MechaContinueTime/1000f);
        TimerManager.StartTimer(Player.Instance.CurHero.ReturnModePantomBat,m_skill.mechaSkillTable.MechaContinueTime/1000f);
        GameCoreController.Instance.RestoreAllEnemy();
        // If the battle ended during the transition, game over is broadcast here, after the UI has
        // been restored.
        if(Singleton<BattleManager>.Instance.IsOver())
        {
        	Messenger.Broadcast(MessageID.MSG_BATTLE_GAME_OVER);
        }
	}

	private void Enable()
	{
		if(m_skill==null)return;
		// Refreshes the skill's enable state. A locked skill shows the level label and the lock
		// sprite and a black icon; an unlocked one hides both and shows a white icon.
		m_skill.EnableSkill();
		if (m_skill.Enable)
		{
			NGUITools.SetActive(m_enableLevelLab.gameObject,false);

			NGUITools.SetActive(m_lcokSpr.gameObject,false);
			m_iconSpr.color = Color.white;
		}
		else
		{
			NGUITools.SetActive(m_enableLevelLab.gameObject,true);
			
			NGUITools.SetActive(m_lcokSpr.gameObject,true);
			m_enableLevelLab.text = m_skill.skillTable.OpenLevel.ToString() + Localization.Get("SkillOpenLevel");
			m_iconSpr.color = Color.black;
		}
	}
	void Update ()
	{
		// Only skill buttons track cooldown and cost.
		if (!IsNormalAttack)
		{
			if(m_skill != null && m_skill.Enable)
			{
				if (!m_skill.IsReady)
				{
					m_timeLapsed += Time.deltaTime;
					SkillCool();
				}
				else
				{
					SkillUnCool();
				}
				
				if(m_skill.skillTable != null)
				{
					// For CostType 1, the blank sprite shows while the hero's MP is below
					// CostValue.
					if (m_skill.skillTable.CostType == 1)
					{
						if(Player.Instance.CurHero.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MP]<m_skill.skillTable.CostValue)
						{
							if(m_skill.Enable)
							{
								m_blankMpSpr.enabled = true;
							}
						}
						else
						{
							if(m_skill.Enable)
							{
								m_blankMpSpr.enabled = false;
							}
						}
					}
				}
				if(m_skill.mechaSkillTable != null)
				{
					// Rage is compared with MechaConsumeCount. The particle effect is shared
					// through AttackBtnMgr: it stops when rage is short and starts looping when
					// rage is enough.
					if(Player.Instance.CurHero.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] < m_skill.mechaSkillTable.MechaConsumeCount)
					{
						if(m_skill.Enable)
						{
							m_blankMpSpr.enabled = true;
						}
						AttackBtnMgr.Instance.ParticleSystemChange.Stop();
					}
					else 
					{
						if(!AttackBtnMgr.Instance.ParticleSystemChange.isPlaying)
						{
						   AttackBtnMgr.Instance.ParticleSystemChange.loop = true;
						   AttackBtnMgr.Instance.ParticleSystemChange.Play();
						}
						if(m_skill.Enable)
						{
							m_blankMpSpr.enabled = false;
						}
					}
				}
			}
		}
	}
	void OnDisable()
	{
		TimerManager.StopTimer(LongPress);
		TimerManager.StopTimer(LongCombo);
	}
	public void Reset()
	{
		m_timeLapsed = 0;
		if (m_coolSpr != null)m_coolSpr.fillAmount = 1;
		if(m_blankMpSpr != null) m_blankMpSpr.enabled = false;
	}
	public void SetSkill(Skill ids)
	{
			// InitSkillIcon runs before the null check, so the normal-attack button gets its icon
			// even when ids is null.
			isChanage = true;
		InitSkillIcon(ids);
		if (ids != null)
		{
			m_skill = ids;
				// Takes the elapsed time from the skill's running cooldown timer, so a cooldown
				// already in progress keeps showing correctly after rebinding.
				m_timeLapsed = TimerManager.GetCurTimerElapsed(m_skill.CoolDown);
		}
		Enable();
	}
	public void InitSkillIcon(Skill ids)
	{
		if (IsNormalAttack)
		{
			m_iconSpr.spriteName = Player.Instance.CurHero.HeroSkillTable.normalAtkIconID;
			return;
		}
		if (ids == null)
			return;

		SkillTable data = TableManager.GetTableData((int)TableID.SkillTableID, ids.SkillID) as SkillTable;
		if(data!=null)
		{
			m_iconSpr.spriteName = data.normal_icon_id;
		}
		// The mecha table is looked up with the same SkillID. If found, its icon replaces the one
		// from the skill table.
		MechaSkillTable mechadata = TableManager.GetTableData((int)TableID.MechaSkillTableID, ids.SkillID) as MechaSkillTable;

		if(mechadata!=null)
		{
			m_iconSpr.spriteName = mechadata.MechaSkillIcon;
		}
	}
	
	#region --- skill tools
	void SkillUnLock()
	{
		if (m_lcokSpr != null)
			m_lcokSpr.enabled = true;
	}
	
	void SkillLock()
	{
		if (m_lcokSpr != null)
			m_lcokSpr.enabled = false;
	}
	
	void SkillCool()
	{
		if (m_box == null)
			m_box = GetComponent<BoxCollider>();
		// Example: CdTime 5000 ms and 1.7 s elapsed give a label of 5 - 1 = 4 and a fill of 1.7 /
		// 5 = 0.34.
		m_CDtime = m_skill.CdTime/1000 - (int)m_timeLapsed;
		m_coolSpr.fillAmount = m_timeLapsed/(m_skill.CdTime/1000f);
		m_coolLab.text = m_CDtime.ToString();
		m_coolLab.gameObject.SetActive(true);
	    if(m_skill.Enable)
	    {
		   m_iconSpr.color = Color.black;
	    }
	}
	
	void SkillUnCool()
	{
		m_timeLapsed = 0;
		m_coolSpr.fillAmount = 1;
		m_coolLab.gameObject.SetActive(false);
		if(m_skill.Enable)
		{
			m_iconSpr.color = Color.white;
		}
	}
	#endregion
	void  LongPress()
	{
		Player.Instance.CurHero.NormalAttack();
	}

	void LongCombo()
	{
		if (m_skill.IsReady||!m_skill.Enable)
			return;
		
		Player.Instance.CurHero.Attack(m_skill.SkillID );
	}
	void ButtonLock(GameObject go)
	{
		// Tip text is the opening level followed by the localized "SkillOpenInfo" string.
		Singleton<BattleManager>.Instance.ShowTipInfo(m_skill.skillTable.OpenLevel.ToString() + Localization.Get("SkillOpenInfo"));
	}
}

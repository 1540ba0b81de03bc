/*
 * Runs one skill cast for a character. Start sets the phase, the cooldown and the timers, then
 * builds an EffectManager and a BulletEmitter that are tied together by a BulletEffectData
 * registered with BulletEffectMgr. Update must then be called every frame to advance elapsed time,
 * switch Charge to Discharge, move the caster along the configured curves, fire screen shakes and
 * end the cast. Stop is reached both from Update and from a TimerManager timer, and its
 * m_isStarted guard makes the second call return at once. Readiness (set by CoolDown) and m_cool
 * (set by CoolSkill) are separate timer-driven flags, and the hide-model timers fade the caster
 * out and back in for table entries that ask for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.Rendering;
/// <summary>
/// Skill
/// </summary>
public class Skill
{
    public float RecordNextTime = 0.5f;

    public Dictionary<int, int> skillPro = new Dictionary<int, int>();
    // skill attribute
    private SkillAttr m_skillAttr;
    public Dictionary<int, PassiveSkillTable> passList = new Dictionary<int, PassiveSkillTable>();
    // skill caller
    private GameObject m_source;

    private CharacterBase m_sourceChar;

    /// <summary>
    /// Displacement for the current frame, handed to MoveByDelta; X and Z are in the caster's local
    /// space, Y is in world space.
    /// </summary>
    private Vector3 m_moveDelta;

    /// <summary>
    /// Curve values sampled on the previous frame, seeded with each curve's value at time zero in
    /// Start, so each frame moves the caster only by the change since then.
    /// </summary>
    private Vector3 m_lastCurevePos;
    // bullet emitter
    private BulletEmitter m_bulletEmitter;
    // effect manager
    private EffectManager m_effectMrg;
    // when change skill phase , call back
    private SkillPhaseChange m_phaseChangeDlg;

    private PlaySkillFinish m_playSkillFinish;

    BulletEffectData m_buleffData;

    private Vector3 startPos = Vector3.zero;

    private SkillPhase m_skillPhase = SkillPhase.Charge;

    private Action PauseAnim;

    private float m_animLength = 1f;

    /// <summary>
    /// Seconds since Start, advanced only by Update; Stop overwrites it with NextSkillTime.
    /// </summary>
    private float m_timeLapsed = 0f;

    private float m_elapse = 0f;

    /// <summary>
    /// Cooldown in milliseconds, copied from SkillTable.CoolTime or MechaSkillTable.MechaCoolTime
    /// and divided by 1000 when it is handed to the timer.
    /// </summary>
    private int cdTime = 0;

    private int guid = 0;

    private int m_skillID;

    //变身技能begine     
    private float m_gradualTime = 0f;

    private float m_gradualCount = 0f;
    //变身技能end

    private bool m_isReady = true;

    private bool m_enable = true;

    /// <summary>
    /// One flag per ScreenShake entry so that each shake fires once per cast; the array is sized at
    /// construction and cleared in Start and Reset.
    /// </summary>
    private bool[] m_isScreenShaked;
    // can be hit move
    private bool m_canBehitMove = false;

    public bool m_isStarted = false;

    private bool m_cool = false;

    private bool m_combo = false;

    public bool isHit = false;

    public float RunTime = 0;

    public SkillTable skillTable;

    public MechaSkillTable mechaSkillTable;

    public Skill(int skillId)
    {
        m_skillID = skillId;
    }
    /// <summary>
    /// attr must not be null, since its RunTime and ID are read directly. Run time falls back to
    /// the length of the caster's AnimName clip, or to 1 second when no such clip exists, so with
    /// RunTime 0 and a 1.4 s clip the cast lasts 1.4 s. m_cool starts true, so a freshly built
    /// skill counts as cooled.
    /// </summary>
    public Skill(SkillAttr attr, GameObject source)
    {
        m_skillAttr = attr;
        m_source = source;
        m_sourceChar = (source == null ? null : source.GetComponent<CharacterBase>());
        if (BulletEffectMgr.Instance == null)
        {
            BulletEffectMgr.Init();
        }
        m_skillID = m_skillAttr == null ? 0 : m_skillAttr.ID;
        RunTime = m_skillAttr.RunTime;
        if (m_sourceChar != null && m_sourceChar.Appearance != null)
        {
            Animation anim = m_sourceChar.Appearance.GetComponent<Animation>();

            if (anim != null && anim[attr.AnimName] != null)
            {
                m_animLength = anim[attr.AnimName].length;
            }
        }
        if (RunTime <= 0)
        {
            RunTime = m_animLength;
        }
        m_isScreenShaked = new bool[m_skillAttr != null ? m_skillAttr.ScreenShake.Count : 0];
        skillTable = TableManager.GetTableData((int)TableID.SkillTableID, attr.ID) as SkillTable;
        m_cool = true;
    }

    public float TimeLapsed
    {
        get
        {
            return m_timeLapsed;
        }
    }

    public SkillPhase Phase
    {
        get
        {
            return m_skillPhase;
        }
    }

    public SkillAttr SkillAttr
    {
        get
        {
            return m_skillAttr;
        }
    }

    public int CdTime
    {
        get
        {
            return cdTime;
        }
        set
        {
            cdTime = value;
        }
    }

    public int SkillID
    {
        get
        {
            return m_skillID;
        }
    }

    public bool CanBehitMove
    {
        get { return m_canBehitMove; }
        set { m_canBehitMove = value; }
    }

    public bool IsReady
    {
        get
        {
            return m_isReady;
        }
    }

    public bool IsRunning
    {
        get
        {
            return m_isStarted;
        }
        set
        {
            m_isStarted = value;
        }
    }

    public bool Cool
    {
        get
        {
            return m_cool;
        }
        set
        {
            m_cool = value;
        }
    }

    public bool Enable
    {
        get
        {
            return m_enable;
        }
        set
        {
            m_enable = value;
        }
    }

    public bool Combo
    {
        get
        {
            return m_combo;
        }
        set
        {
            m_combo = value;
        }
    }
    public float Elapse
    {
        get
        {
            return m_elapse;
        }
        set
        {
            m_elapse = value;
        }
    }

    /// <summary>
    /// Order matters within a frame: the phase is updated first, so a skill whose ChargingTime has
    /// just passed moves on that same frame; movement and shakes follow, and the end check comes
    /// last.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (!m_isStarted || m_skillAttr == null)
            return;

        // update time
        m_timeLapsed += deltaTime;

        // refresh skill phase
        if (m_timeLapsed >= m_skillAttr.ChargingTime && m_skillPhase == SkillPhase.Charge )
        {
            // Requiring the Charge phase makes the switch and the callback happen only once per
            // cast.
            m_skillPhase = SkillPhase.Discharge;
            if (m_phaseChangeDlg != null)
                m_phaseChangeDlg(m_skillPhase);
        }

        // move along curve line
        if (m_skillPhase == SkillPhase.Discharge)
        {
            MoveAlongCurve();
        }

        // screen shake
        if (m_source == Player.Instance.CurHero.CatchedGo)
        {
            // Shakes play only when the caster is the current hero's object; each entry fires on
            // the first frame its EnableTime is reached.
            for (int i = 0; i < m_isScreenShaked.Length; ++i)
            {
                if (!m_isScreenShaked[i] && m_skillAttr.ScreenShake != null && m_timeLapsed >= m_skillAttr.ScreenShake[i].EnableTime)
                {
                    if (ScreenShake.Instance != null)
                        ScreenShake.Instance.StartShake(m_skillAttr.ScreenShake[i]);
                    m_isScreenShaked[i] = true;
                }
            }
        }

        // stop skill
        if (isHit && m_skillAttr.PauseAniTime != 0)
        {
            // After a hit reported through SetPauseAnim, the end moves out by PauseAniTime: with
            // RunTime 1.2 and PauseAniTime 0.3, the cast ends at 1.5 s elapsed instead of 1.2 s.
            if (m_timeLapsed >= (RunTime + m_skillAttr.PauseAniTime))
            {
                Stop();
            }
        }
        else
        {
            if (m_timeLapsed >= RunTime)
            {
                Stop();
            }
        }
        
    }

    /// <summary>
    /// Returns the skill to a ready, not-running Charge state and reloads cdTime without starting
    /// any timer.
    /// </summary>
    public void Reset()
    {
        if (m_skillAttr == null)
            return;
        if (skillTable != null)
            cdTime = skillTable.CoolTime;
        else if (mechaSkillTable != null )
        {
            cdTime = mechaSkillTable.MechaCoolTime;
        }
        isHit = false;
        m_skillPhase = SkillPhase.Charge;
        m_timeLapsed = 0f;
        m_isReady = true;
        m_isStarted = false;
        for (int i = 0; i < m_isScreenShaked.Length; ++i)
            m_isScreenShaked[i] = false;
    }

    /// <summary>
    /// start a skill
    /// </summary>
    public void Start()
    {
        // Does nothing while a cast is running, so a second Start cannot restart a cast in
        // progress.
        if (m_isStarted || m_skillAttr == null)
            return;

        if (RunTime > 0)
        {
            // Cancelling first keeps a Stop timer left over from an earlier cast from ending this
            // one early.
            TimerManager.StopTimer(Stop);
            TimerManager.StartTimer(Stop, RunTime);
        }
        
        

        // m_cool goes false here, and only CoolSkill sets it back; that timer is scheduled only
        // when a SkillTable is attached.
        m_cool = false;
        if (skillTable != null)
            cdTime = skillTable.CoolTime;
        else if (mechaSkillTable != null)
        {
            cdTime = mechaSkillTable.MechaCoolTime;
        }
        // reset any attribute
        if (m_skillAttr.ChargingTime > 0)
        {
            m_skillPhase = SkillPhase.Charge;
        }
        else
        {
            m_skillPhase = SkillPhase.Discharge;
        }
        isHit = false;
        m_isStarted = true;
        
        m_isReady = false;
        if (m_sourceChar != null)
        {
            startPos = m_sourceChar.CatchedTrans.position;
        }
        for (int i = 0; i < m_isScreenShaked.Length; ++i)
            m_isScreenShaked[i] = false;
        // m_isReady stays false until the CoolDown timer fires, so 1500 ms makes the skill ready
        // 1.5 s after Start; a zero or negative cdTime leaves it ready at once.
        if (cdTime > 0)
        {
            TimerManager.StartTimer(CoolDown, cdTime / 1000f);
        }
        else
            m_isReady = true;
        m_timeLapsed = 0f;
        // Seeding the last position with each curve's value at zero means the first Discharge
        // frame moves only by the change since time zero, not by the curve's absolute value.
        float x = m_skillAttr.CurveX == null ? 0 : m_skillAttr.CurveX.Evaluate(0f);
        float y = m_skillAttr.CurveY == null ? 0 : m_skillAttr.CurveY.Evaluate(0);
        float z = m_skillAttr.CurveZ == null ? 0 : m_skillAttr.CurveZ.Evaluate(0);
        m_lastCurevePos = new Vector3(x, y, z);
        long roleID= 0;
        if (m_sourceChar != null)
        {
            roleID = m_sourceChar.RoleID;
        }

        // Groups this cast's effects and bullets under the caster's RoleID (0 without a character)
        // and this skill id.
        m_buleffData = new BulletEffectData(roleID, m_skillID, guid);
        
        // create bullets and effects
        m_effectMrg = new EffectManager(m_source, m_skillAttr == null ? null : m_skillAttr.EffectAttrs, m_buleffData);
		m_bulletEmitter = new BulletEmitter(m_source, m_skillAttr == null ? null : m_skillAttr.BulletsInfo, m_buleffData, m_source);
        m_bulletEmitter.Skill = this;

        m_buleffData.skillEffectMgr = m_effectMrg;
        m_buleffData.skillEmitter = m_bulletEmitter;
        // The record is registered with the shared manager even when both lists are empty; the
        // effect manager and the emitter are attached to it only when their lists have entries.
        BulletEffectMgr.Instance.AddData(m_buleffData);

        if (m_skillAttr.EffectAttrs.Count > 0)
            m_buleffData.AddEffectMgr(m_effectMrg);

        if (m_skillAttr.BulletsInfo.Count > 0)
            m_buleffData.AddEmitter(m_bulletEmitter);

        GradualHideMode();

        if (skillTable != null)
        {
            TimerManager.StartTimer(CoolSkill, skillTable.CoolTime / 1000f);
        }
    }

    /// <summary>
    /// Stop a skill and clear all it's effects
    /// </summary>
    public void Stop()
    {
        // Stop ends the cast through StopEmitter and DestroyEffect, while Terminate destroys all
        // bullets and effects.
        if (!m_isStarted)
            return;

        m_isStarted = false;

        // Skills with ReleaseType 3 clear the current hero's current skill and move-skill flag,
        // whichever character cast them.
        if (skillTable != null && skillTable.ReleaseType == 3)
        {
            Player.Instance.CurHero.CurrentSkill = null;
            Player.Instance.CurHero.IsMoveSkillUsing = false;
        }

        if (m_bulletEmitter != null)
        {
            m_bulletEmitter.Valid = false;
            m_bulletEmitter.StopEmitter();
        }
        if (m_effectMrg != null)
        {
            m_effectMrg.Valid = false;
            m_effectMrg.DestroyEffect();
        }

        if (m_playSkillFinish != null)
            m_playSkillFinish();

     
        // The phase callback is dropped on every stop, so callers must register it again before
        // each cast; the finish callback stays registered.
        m_phaseChangeDlg = null;

        // TimeLapsed reads NextSkillTime after a stop; Update no longer advances it because
        // m_isStarted is false.
        m_timeLapsed = m_skillAttr.NextSkillTime;
    }

    /// <summary>
    /// 冷却技能
    /// </summary>
    private void CoolSkill()
    {
        m_cool = true;
    }

    public void SetPauseAnim()
    {
        // Only the current hero's casts with a nonzero PauseAniTime are extended. The Stop timer
        // is restarted with the time left to the new end: a hit at 0.5 s with RunTime 1.2 and
        // PauseAniTime 0.3 gives 1.0 s, which matches the check in Update.
        if(m_sourceChar == Player.Instance.CurHero && m_skillAttr.PauseAniTime != 0)
        {
            isHit = true;
            if (m_isStarted && RunTime > 0)
            {
                TimerManager.StopTimer(Stop);
                TimerManager.StartTimer(Stop, RunTime + m_skillAttr.PauseAniTime - m_timeLapsed);
            }
            if (PauseAnim != null)
            {
                PauseAnim();
            }
        } 
    }

    /// <summary>
    /// m_buleffData is created in Start, so Start must have run first.
    /// </summary>
    public void SetEffectState(bool isPause)
    {
        m_buleffData.SetState(isPause);
    }

    /// <summary>
    /// Create some objects and bind a related script to Manage them, then you can use the function Terminate to clear all of them.
    /// 清除该技能对应的所有effect于bullet
    /// </summary>
    public void Terminate()
    {
        // Unlike Stop, this does not check m_isStarted. It destroys every bullet and effect, sets
        // Enable to false on the emitter and the effect manager, clears this cast's record and
        // then calls Clear on the shared BulletEffectMgr instance.
        m_isStarted = false;
        if (m_bulletEmitter != null)
        {
            m_bulletEmitter.Valid = false;
            m_bulletEmitter.DestroyAllBullets();
        }
        if (m_effectMrg != null)
        {
            m_effectMrg.Valid = false;
            m_effectMrg.DestoryAllEffect();
        }
        if (m_buleffData != null)
        {

            m_bulletEmitter.Enable = false;
            m_effectMrg.Enable = false;
            m_buleffData.Clear();
        }

        m_phaseChangeDlg = null;

        if (BulletEffectMgr.Instance != null)
        {
            BulletEffectMgr.Instance.Clear();
        }
    }

    /// <summary>
    /// Movement comes from incremental curve deltas: with CurveZ at 0 at the start, 0.5 at 0.1 s
    /// and 0.8 at 0.2 s, the caster moves 0.5 and then 0.3 along its facing. Time is clamped to
    /// RunTime, so after the end the deltas become zero.
    /// </summary>
    public void MoveAlongCurve()
    {
        if (m_sourceChar == null)
            return;

        float current = m_timeLapsed;
        if (current >= RunTime)
            current = RunTime;

        // whether has any move along axis
        bool hasMove = false;

        // update x axis
        if (m_skillAttr.CurveX != null)
        {
            float curveX = m_skillAttr.CurveX.Evaluate(current);
            m_moveDelta.x = curveX - m_lastCurevePos.x;
            m_lastCurevePos.x = curveX;
            hasMove = true;
        }
        else
        {
            m_moveDelta.x = 0;
        }

        // update y axis
        m_moveDelta.y = 0;
         
        // update z axis
        if (m_skillAttr.CurveZ != null)
        {
            float curveZ = m_skillAttr.CurveZ.Evaluate(current);
			m_moveDelta.z = curveZ - m_lastCurevePos.z;
            m_lastCurevePos.z = curveZ;
            hasMove = true;
        }
        else
        {
            m_moveDelta.z = 0;
        }

        if (hasMove && m_moveDelta != Vector3.zero)
        {
            // X and Z are rotated from the caster's local axes into world space before the move.
            Vector3 realDir = m_sourceChar.CatchedTrans.TransformDirection(m_moveDelta);
            m_sourceChar.MoveByDelta(realDir);
        }


        // Y is applied in a separate MoveByDelta call with X and Z zeroed, in world space, so the
        // caster's facing does not change the vertical move.
        if (m_skillAttr.CurveY != null)
        {
            float curveY = m_skillAttr.CurveY.Evaluate(current);
            m_moveDelta.y = curveY - m_lastCurevePos.y;
            m_lastCurevePos.y = curveY;
            m_moveDelta.x = 0;
            m_moveDelta.z = 0;

            if (m_moveDelta != Vector3.zero)
            {
                m_sourceChar.MoveByDelta(m_moveDelta);
            }
            
        }
    }

    /// <summary>
    /// CurveX and CurveZ must both be set. Returns the caster's current position plus the whole X/Z
    /// curve displacement from 0 to RunTime, rotated by the caster's current facing; Y is left at
    /// zero.
    /// </summary>
    public Vector3 GetMoveCurveEndPos()
    {
        Animation myAnim = m_sourceChar.Appearance.GetComponent<Animation>();
        Vector3 endPos;
        endPos = new Vector3();
        endPos.x = m_skillAttr.CurveX.Evaluate(RunTime) - m_skillAttr.CurveX.Evaluate(0f);
        endPos.z = m_skillAttr.CurveZ.Evaluate(RunTime) - m_skillAttr.CurveZ.Evaluate(0f);
        endPos = (m_sourceChar.CatchedTrans.TransformDirection(endPos));
        return m_sourceChar.CatchedTrans.position + endPos;
    }

    /// <summary>
    /// 其他技能可否被取消
    /// </summary>
    public bool CanUseNextSkill()
    {
        // Another skill may interrupt this one when it is not running, when it belongs to a role
        // other than the current hero, or when it has run for at least NextSkillRecordTime
        // seconds.
        if (!m_isStarted)
            return true;
        if (m_sourceChar.RoleID != Player.Instance.CurHero.RoleID)
            return true;
        if (m_timeLapsed >= m_skillAttr.NextSkillRecordTime)//该技能有多段攻击时
            return true;
        return false;
    }


    /// <summary>
    /// Same rule as CanUseNextSkill but checked against NextSkillTime; a NextSkillTime of 0 blocks
    /// merging for the whole cast.
    /// </summary>
    public bool CanMergeNextSkill()
    {
        if (!m_isStarted)
            return true;
        if (m_sourceChar.RoleID != Player.Instance.CurHero.RoleID)
            return true;
        if (m_skillAttr.NextSkillTime == 0)
            return false;
        if (m_timeLapsed >= m_skillAttr.NextSkillTime)
        {
            return true;
        }

        return false;
    }

    //是否能被击中移动
    public static bool CanBeHitMove(List<int> skillIds)
    {
        // A null or empty list gives false; otherwise the result is true as soon as any id passes
        // CanBeHitMoveById.
        if (skillIds == null || skillIds.Count == 0)
        {
            return false;
        }

        foreach (var skillId in skillIds)
        {
            if (CanBeHitMoveById(skillId))
            {
                return true;
            }
        }

        return false;
    }

    private static bool CanBeHitMoveById(int skillId)
    {
        return false;
    }

    //决斗变身放置的函数
    void GradualHideMode()
    {
        // Hide-model timers are scheduled only when IsHideModel is 1: fading starts after
        // hideTime, and ResetInitMode restores the model after hideOverTime, both counted from
        // Start.
        if (skillTable == null || m_sourceChar == null)
            return;
        m_gradualTime = 0f;
        m_gradualCount = 0f;
        if (skillTable.IsHideModel == 1)
        {
            TimerManager.StartTimer(DelayGradualHideMode, skillTable.hideTime);
            TimerManager.StartTimer(ResetInitMode, skillTable.hideOverTime);
        }
    }
    void DelayGradualHideMode()
    {
        m_sourceChar.Appearance.SetShaderPart(Equipment.EQUIP_PART_NAME[EquipmentPart.Body], "Custom/AlphaControlShader");
        m_sourceChar.Appearance.SetShaderPart(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], "Custom/AlphaControlShader");
        // shadeTime / (shadeTime * 30) reduces to 1/30 for any nonzero shadeTime, and that value
        // is the interval handed to the timer.
        float totalCount = skillTable.shadeTime / (skillTable.shadeTime * 30f);
        TimerManager.StartTimer(ChangeGradualValue, totalCount, true);
    }
    /// <summary>
    /// Each tick adds 1/30 to m_gradualTime and 1/(30*shadeTime) to the alpha step. With shadeTime
    /// 2, alpha falls from 1 to about 0 over 60 ticks; the next tick passes shadeTime, sets alpha
    /// to 0, deactivates BaseGo and stops this timer. The hit box is turned off on every tick.
    /// </summary>
    void ChangeGradualValue()
    {
        m_sourceChar.SetHitBox(false);
        m_gradualTime += skillTable.shadeTime / (skillTable.shadeTime * 30f);
        m_gradualCount += 1F / (skillTable.shadeTime * 30f);

        if (m_gradualTime > skillTable.shadeTime)
        {
            m_sourceChar.Appearance.SetShaderVale(Equipment.EQUIP_PART_NAME[EquipmentPart.Body], 0f);
            m_sourceChar.Appearance.SetShaderVale(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], 0f);
            m_sourceChar.BaseGo.SetActive(false);
            TimerManager.StopTimer(ChangeGradualValue);
        }
        else
        {
            m_sourceChar.Appearance.SetShaderVale(Equipment.EQUIP_PART_NAME[EquipmentPart.Body], 1f - m_gradualCount);
            m_sourceChar.Appearance.SetShaderVale(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], 1f - m_gradualCount);
        }

    }

    /// <summary>
    /// m_enable ends up true only when both the current hero and its CharacterAttribute exist.
    /// </summary>
    public void EnableSkill()
    {
        m_enable = false;
        if (Player.Instance.CurHero != null && Player.Instance.CurHero.CharacterAttribute != null)
        {
            m_enable = true;
        }
    }
    /// <summary>
    /// Undoes the fade: reactivates the model, turns the hit box back on and switches both parts to
    /// the player shader.
    /// </summary>
    void ResetInitMode()
    {
        m_sourceChar.BaseGo.SetActive(true);
        m_sourceChar.SetHitBox(true);
        m_sourceChar.Appearance.SetShaderPart(Equipment.EQUIP_PART_NAME[EquipmentPart.Body], "Custom/PlayerShader");
        m_sourceChar.Appearance.SetShaderPart(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], "Custom/PlayerShader");
    }

    public void CoolDown()
    {
        m_isReady = true;
    }

    /// <summary>
    /// Cancels the pending CoolDown timer so that it cannot fire later, then marks the skill ready.
    /// </summary>
    public void CoolDownImmediately()
    {
        TimerManager.StopTimer(CoolDown);
        m_isReady = true;
    }

    public void RegisterPhaseChangeDelegate(SkillPhaseChange func)
    {
        // Uses += so that several handlers can listen; the pause and finish registrations replace
        // the previous handler instead.
        m_phaseChangeDlg += func;
    }

    public void RegisterPauseAniDelegate(Action playAnim)
    {
        PauseAnim = playAnim;
    }

    public void RegisterPlaySkillFinish(PlaySkillFinish onFinish)
    {
        m_playSkillFinish = onFinish;
    }

    public void UnRegisterPlaySkillFinish(PlaySkillFinish onFinish)
    {
        m_playSkillFinish -= onFinish;
    }
}

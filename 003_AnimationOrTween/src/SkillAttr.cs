using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Skill Attribute
/// </summary>
[Serializable]
public class SkillAttr : ConfigBase
{
    // name of anim
    public string AnimName;
    // is play anim loop
    public bool IsAnimLoop = false;
    // cooling time
    public float CoolingTime = 1;
    // attack time , after this time , next skill can be used
    public float NextSkillTime = 0.5f;
    // run time
    public float RunTime = 0;
    // is manual move while skill
    public bool IsManualMove = false;
    // manual move speed
    public float ManualMoveSpeed = 4f;
    // is lock target while skill playing
    public bool IsLockTarget = true;
    // charging time (change skill phase from charge to discharge)
    public float ChargingTime = 0f;
    // can piercing bullet
    public bool IsPiercing = false;
    // the skill id that want to play before this skill
    public int PreCastSkill = 0;
    // waitting time of pre cast skill
    public float PreCastSkillWaittingTime = 0.5f;
    // music name
    public string MusicName = string.Empty;

    
    /// <summary>
    /// Milliseconds, unlike the float timing fields above, which are in seconds.
    /// </summary>
    public int ShakeScreenStartTime = 500;

    public int ShakeStrong = 1;

    public int ShakeKeep = 1000;

    /// <summary>
    /// Milliseconds, like the shake fields above.
    /// </summary>
    public int MultistageTime = 500;

    //next skill continually
    public float NextSkillRecordTime = 0f;

    // the time of skill pause
    public float PauseAniStartTime = 0f;

    //the last time of skill pause
    public float PauseAniTime = 0f;

    /// <summary>
    /// Defaults to true, so a skill can hit unless its data turns this off.
    /// </summary>
    public bool CanHit = true;

    // effect
    public List<EffectAttr> EffectAttrs = new List<EffectAttr>();

    // bullet
    public List<CreateBulletInfo> BulletsInfo = new List<CreateBulletInfo>();
    // screen shake list
    public List<ScreenShakeAttr> ScreenShake = new List<ScreenShakeAttr>();

    //x轴的曲线
    public AnimationCurve CurveX;

    //y轴的曲线
    public AnimationCurve CurveY;

    //z轴的曲线
    public AnimationCurve CurveZ;
 }

/// <summary>
/// Effect Attribute
/// </summary>
[Serializable]
public class EffectAttr
{
    /// <summary>
    /// Effect ID; EnableTime and LifeTime in this entry are floats, unlike the integer millisecond
    /// shake fields on SkillAttr.
    /// </summary>
    public int ID;
    public float EnableTime;

    /// <summary>
    /// Reuses the bullet creation type to decide when this effect is spawned.
    /// </summary>
    public CreateBulletType CreateType = CreateBulletType.OnceInTime;
    public Vector3 Position = Vector3.zero;
    public Vector3 Scale = Vector3.one;
    public Vector3 Rotation = Vector3.zero;
	/// <summary>
	/// Bone to place the effect at; Position, Rotation and Scale apply on top of it.
	/// </summary>
	public string BoneName;
	public bool IsRelative = true;
	public bool IsAttached = true;
	public float LifeTime;
}

/// <summary>
/// Screen Shake
/// </summary>
[Serializable]
public class ScreenShakeAttr
{
    public Vector3 Amplitude;
    public float Duration;
    /// <summary>
    /// Compared against Skill.TimeLapsed, so it is in seconds from skill start; -1 fires on the
    /// first update once the skill has started.
    /// </summary>
    public float EnableTime = -1;
    public bool WhenExplode = true;
    public float CycleTime;
    public float Resistant;
    public bool IsRelative;
}

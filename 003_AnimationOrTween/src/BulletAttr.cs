using System;
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Object = UnityEngine.Object;

/// <summary>
///  Bullet 创建的时候传参数使用的序列对象
/// </summary>
[Serializable]
public class CreateBulletInfo
{
    /// <summary>
    /// Bullet 表格中配置的 ID
    /// </summary>
    public int ID;
    /// <summary>
    /// Bullet 的产生类型
    /// </summary>
    public CreateBulletType CreateType = CreateBulletType.OnceInTime;
    /// <summary>
    /// Bullet 待创建的 时间延迟
    /// </summary>
    public float TimeDelay;
    /// <summary>
    /// Bullet 的位置相对于 parent节点的相对位置
    /// </summary>
    public Vector3 StartOffset = Vector3.zero;
    /// <summary>
    /// Bullet 的旋转角度
    /// </summary>
    public Vector3 Rotation = Vector3.zero;
    /// <summary>
    /// Bullet 的 缩放大小
    /// </summary>
    public Vector3 Scale = Vector3.one;
    /// <summary>
    /// Bullet 的 飞行方向
    /// </summary>
    public Vector3 Direction = Vector3.zero;
    /// <summary>
    /// 创建的Bullet是否 attch在其他的 bullet 或者 character上
    /// </summary>
    public bool IsAttachedSrc;
}

/// <summary>
/// Bullet属性
/// </summary>
[Serializable]
public class BulletAttr : ConfigBase
{
    #region ==========字段
    /// <summary>
    /// 子弹的存活时间
    /// </summary>
    public float LifeTime = 0.5f;
    /// <summary>
    /// 移动类型
    /// </summary>
    public int MoveType;
	/// <summary>
    /// 是该关联到目标角色
	/// </summary>
	public bool IsAttachedDst;
	/// <summary>
    /// 判断是否需要更改子弹的方向
	/// </summary>
	public bool IsBulletDir;
	/// <summary>
    /// 碰撞盒子类型
	/// </summary>
	public BulletColliderType ColliderType;
    /// <summary>
    /// 移动距离
    /// </summary>
    public float MoveDistance = 0;
	/// <summary>
    /// 飞行速度
	/// </summary>
	public float Speed = 6f;
	/// <summary>
    /// 碰撞盒子大小
	/// </summary>
	public Vector4 ColliderSize = Vector4.one;
	/// <summary>
    /// 加速度
	/// </summary>
	public float Accelerate;
	/// <summary>
    /// 击退推力
	/// </summary>
	public float HitForce;
	/// <summary>
    /// 是否可以击飞
	/// </summary>
	public bool CanFlyHit;
	/// <summary>
    /// 击飞上升距离
	/// </summary>
	public float HitDistance;
	/// <summary>
    /// 是否动态距离
	/// </summary>
	public bool IsDynamicDistance;
	/// <summary>
    /// 伤害的间隔时间，可分段伤害 == -1 为不分段
	/// </summary>
	public float DamageInterval = -1f;
	/// <summary>
    /// 球体半径
	/// </summary>
	public float SphererRadius = 1f;
	/// <summary>
	/// 仅仅碰撞 不受伤
	/// </summary>
	public bool OnlyCollision;     

	/// <summary>
    /// 目标类型
	/// </summary>
	public TargetType TargetType = TargetType.Enemey;
	/// <summary>
    /// 作用于目标的间隔时间
	/// </summary>
	public float InterTimeOfDamage;
	/// <summary>
    /// 不同类型伤害值
	/// </summary>
	public int HitType = 1;
	/// <summary>
    /// 攻击默认类型
	/// </summary>
	public bool DefaultHitType;
	/// <summary>
    /// 是否拥有音效
	/// </summary>
	public bool HasAudio;

	/// <summary>
	/// Also decides whether the bullet's effect manager is registered with the shared effect data.
	/// </summary>
	public List<EffectAttr> EffectAttrs = new List<EffectAttr>(); 
	public int HitEffectID;
    public ScreenShakeAttr ScreenShake;
    /// <summary>
    /// Bit flags read by Bullet: 4 lifetime expiry, 2 destroy on collision, 1 only when a target is
    /// present that tick.
    /// </summary>
    public int DestroyType = 7;
	/// <summary>
	/// BuffIDs列表
	/// </summary>
	public List<int> BuffIDs = new List<int>();
	/// <summary>
	/// bullet emitter允许产生的 bullet列表。 子弹继续产生的子弹
	/// </summary>
	public List<CreateBulletInfo> NewBulletAttrs = new List<CreateBulletInfo>();
    #endregion
}

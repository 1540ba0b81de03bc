/*
 * Runs one spawned projectile from its config until it is destroyed. Create loads the BulletAttr,
 * instantiates the prefab for its collider type, and wires an EffectManager and a child
 * BulletEmitter into shared effect data. It then places the bullet and takes the source character
 * and skill from a parent bullet or character. Each Update handles collisions, may shake the
 * screen, expires the bullet by lifetime and moves it along m_direction. Trigger callbacks only
 * maintain the target list; damage, buffs and follow-up emission happen in CollideProcess on a
 * time gate, and teardown runs once through DestroyProcess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Bullet : MonoBehaviour
{
	/// <summary>
	/// 需求：被抓取子弹处理 新增的变量信息
	/// </summary>
	[HideInInspector] public GameObject CatchedGo;
	/// <summary>
	/// Awake fills these with this object and its transform. Create relies on that, because
	/// Instantiate has already run Awake by the time Create reads them.
	/// </summary>
	[HideInInspector] public Transform CatchedTrans;

	private GameObject							m_source;
	private CharacterBase						m_sourceChar;
	private BulletAttr							m_bulletAttr;
	private BulletEmitter						m_bulletEmitter;
	private EffectManager						m_effectMgr;
	private List<Bullet>						m_newBullets = new List<Bullet>();
	/// <summary>
	/// Characters that can currently be hit. They are added on trigger enter, removed on trigger
	/// exit, and cleared after each damage pass when the bullet has no damage interval.
	/// </summary>
	private List<CharacterBase>					m_collidedChara = new List<CharacterBase>();
	private Bullet								m_parentBullet;
	/// <summary>
	/// The emitter that spawned this bullet. DestroyProcess hands the bullet back to it instead of
	/// destroying the GameObject.
	/// </summary>
	private BulletEmitter						m_parentEmitter;
	/// <summary>
	/// World-space travel direction used by Update. Create, SetTransform and SetCreatePos recompute
	/// it.
	/// </summary>
	private Vector3								m_direction;
	/// <summary>
	/// Elapsed time at which the next damage pass may run. It starts at one interval and moves
	/// forward by one interval per pass.
	/// </summary>
	private float								m_interTimeOfDamage;
	private float								m_timeLapsed;
	/// <summary>
	/// 屏幕动态震动，避免没有Destory 时后面的bullet依然可以启动震动
	/// </summary>
	private bool								m_shaked;
	/// <summary>
	/// 需求：抓取子弹静止处理 为单个bullet的停止
	/// </summary>
	private bool								m_pause;
	/// <summary>
	/// The first DestroyProcess call sets this, so teardown runs once and CollideProcess stops
	/// working.
	/// </summary>
	private bool								m_willDestroy;
	private int									m_guid;
	private int									m_index;
	private int									m_skillID;
	/// <summary>
	/// Counts enemies entered since creation or Reset. Unlike m_collidedChara, it never goes down,
	/// which matters for DestroyType values without bit 1.
	/// </summary>
	private int									m_collideCount;
	public int Index
	{
		get { return m_index; }
		set { m_index = value; }
	}
	public int	Guid
	{
		get { return m_guid; }
		set { m_guid = value; }
	}

	public int SkillID
	{
		get { return m_skillID; }
	}

	public GameObject Source
	{
		get { return m_source; }
	}

	public CharacterBase SourceCharacter
	{
		get { return m_sourceChar; }
	}

	public BulletAttr Attribute
	{
		get { return m_bulletAttr; }

		// Only the first non-null value is stored. Later sets keep the old attributes but still
		// reapply the collider size. The prefab is loaded by its ColliderType value, so the
		// collider cast is expected to match.
		set
		{
			if(m_bulletAttr == null)
			{
				m_bulletAttr = value;
			}
			if(m_bulletAttr != null && m_bulletAttr.ColliderType == BulletColliderType.Box)
			{
				BoxCollider box = this.GetComponent<Collider>() as BoxCollider;
				Vector3 size = m_bulletAttr.ColliderSize;
                box.size = size;
			}
			else if(m_bulletAttr != null && m_bulletAttr.ColliderType == BulletColliderType.Sphericity)
			{
				SphereCollider sphere = this.GetComponent<Collider>() as SphereCollider;
				float radius = m_bulletAttr.SphererRadius;
				sphere.radius = radius;
			}
		}
	}

	private static int type = 1;
	/// <summary>
	/// 创造
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="parent">Parent.</param>
    public static Bullet Create(CreateBulletInfo info, GameObject parent, BulletEmitter emittedFrom)
    {
		// Returns null when info is missing or the bullet ID has no config, so callers must check
		// the result.
		if(info == null)
		{
			return null;
		}
		int id = info.ID;
        // 子弹属性
		BulletAttr attr = ResourceMgr.LoadConfigData(ConfigResType.Bullet, id) as BulletAttr;
        if (attr == null)
            return null;
        // 子弹实体
		GameObject bullet = GameObject.Instantiate(ResourceMgr.LoadAsset((int)attr.ColliderType, RegularResType.BulletPrefab, true, true)) as GameObject;
        // 实体上的Bullet脚本
		Bullet ret = bullet.GetComponent<Bullet>();
		// The damage timer starts one interval ahead; see CollideProcess.
		ret.m_interTimeOfDamage = attr.InterTimeOfDamage;
		bullet.layer = LayerMask.NameToLayer("Bullet");
        // 拷贝上一个子弹的BulletEffectData 特效 和 发射器
        ret.m_parentEmitter = emittedFrom;
        
		// 实体上的子弹 的位置 轨迹
		ret.Attribute = attr;
        // 设置特效
        ret.SetEmitEffect();
        // Parenting happens first so that StartOffset, Scale and Rotation below are local to the
        // parent.
        if (parent != null)
        {
            bullet.transform.parent = parent.transform;
        }
		ret.CatchedTrans.localPosition = info.StartOffset;
		ret.CatchedTrans.localScale = info.Scale;
		ret.CatchedTrans.localEulerAngles = info.Rotation;
        // The direction is the local forward turned by the info's Euler offset. For example,
        // Direction (0,90,0) turns a forward of +Z into +X.
        ret.m_direction = Quaternion.Euler(info.Direction) * ret.CatchedTrans.forward;
        // Clearing the parent keeps the world pose, so a detached bullet starts at the offset
        // point but no longer follows the parent.
        if(!info.IsAttachedSrc)
        {
            bullet.transform.parent = null;
        }
        // 设置生成子弹的  所在 root  和  target
		ret.SetParent(parent);
        // 设置子弹 的 飞行方向
		ret.SetDirection();
        // 设置子弹的初始位置
		ret.SetCreatePos(info);
        // emittedFrom must be non-null. SetEmitEffect has already used it, and the bullet takes
        // its effect-data Guid.
        ret.Guid = emittedFrom.BuleffData.Guid;
		return ret;
	}

    /// <summary>
    /// Spawns at a world pose with no parent emitter, so DestroyProcess will destroy the GameObject
    /// itself. Only m_source is set here. Until SetSource runs, there is no source character and
    /// OnTriggerEnter records no targets.
    /// </summary>
    public static Bullet Create(int id, Vector3 pos, Vector3 rotation, BulletEffectData data, GameObject parent)
    {
        BulletAttr attr = ResourceMgr.LoadConfigData(ConfigResType.Bullet, id) as BulletAttr;
        GameObject bullet = GameObject.Instantiate(ResourceMgr.LoadAsset((int)attr.ColliderType, RegularResType.BulletPrefab, true, true)) as GameObject;
        Bullet ret = bullet.GetComponent<Bullet>();
		ret.m_interTimeOfDamage = attr.InterTimeOfDamage;
		bullet.layer = LayerMask.NameToLayer("Bullet");
        ret.Attribute = attr;
        ret.CatchedTrans.position = pos;
        ret.CatchedTrans.eulerAngles = rotation;
		ret.m_source = parent;
		ret.m_direction = ret.CatchedTrans.forward;
        // Each manager is bound to the given effect data. It is registered with that data only
        // when the config lists effects or child bullets.
        if (ret.m_effectMgr == null)
        {
            ret.m_effectMgr = new EffectManager(ret.CatchedGo, ret.m_bulletAttr == null ? null : ret.m_bulletAttr.EffectAttrs, data);
            if (ret.m_bulletAttr.EffectAttrs.Count > 0)
            {
                data.AddEffectMgr(ret.m_effectMgr);
            }
        }
        if (ret.m_bulletEmitter == null)
        {
            ret.m_bulletEmitter = new BulletEmitter(ret.CatchedGo, ret.m_bulletAttr == null ? null : ret.m_bulletAttr.NewBulletAttrs, data, ret.CatchedGo);
            if (ret.m_bulletAttr.NewBulletAttrs.Count > 0)
            {
                data.AddEmitter(ret.m_bulletEmitter);
            }
        }
       
        return ret;
    }

    public void  Awake()
    {
        CatchedGo = this.gameObject;
        CatchedTrans = this.transform;
    }

    public void Start()
	{
        if (m_bulletAttr == null)
            return;
		m_shaked = false;
		if(m_bulletAttr.HasAudio) {
			AudioSource audiosource = CatchedGo.AddComponent<AudioSource>();
		}
	}

	public void Update()
	{
        // Nothing runs until Attribute is set. A paused bullet freezes movement, damage and
        // lifetime together.
        if (m_bulletAttr == null)
            return;
        if (m_pause) return;
		float dt = Time.deltaTime;
		// Collision runs before the time step, so the first pass sees an elapsed time of 0 and
		// always passes the damage gate.
		CollideProcess();
		m_timeLapsed += dt;
		// Shakes once per bullet life. It applies only to bullets of the current hero whose shake
		// is not tied to an explosion, and only after EnableTime has passed.
		if(m_sourceChar == Player.Instance.CurHero && m_bulletAttr.ScreenShake != null && !m_bulletAttr.ScreenShake.WhenExplode &&
		   m_timeLapsed >= m_bulletAttr.ScreenShake.EnableTime && !m_shaked) {
			ScreenShake.Instance.StartShake(m_bulletAttr.ScreenShake);
			m_shaked = true;
		}
		// Bit 4 of DestroyType turns on expiry by LifeTime. With the default 7 and LifeTime 0.5,
		// the bullet is destroyed on the first frame at or after 0.5 s.
		if((m_bulletAttr.DestroyType & 4) != 0 && m_timeLapsed >= m_bulletAttr.LifeTime)
		{
			DestroyProcess();
			return;
		}
		// Bit 1 of MoveType turns on straight movement. Each frame moves Speed*dt +
		// Accelerate*dt*dt/2; for example, Speed 6 at dt 0.02 with no acceleration moves 0.12. The
		// acceleration term uses only this frame's dt, not the elapsed time.
		if((m_bulletAttr.MoveType & 1) != 0)
		{
			float moveDistnace = m_bulletAttr.Speed * dt + m_bulletAttr.Accelerate * dt * dt * 0.5f;
			CatchedTrans.position += m_direction * moveDistnace;
		}
	}

	/// <summary>
	/// 离开了碰撞范围
	/// </summary>
	/// <param name="other"></param>
	void OnTriggerExit(Collider other)
	{
		// The character is looked up on the parent of the touched collider. Leaving removes it, so
		// interval damage stops for it.
		Transform parent = other.gameObject.transform.parent;
		CharacterBase target = (parent == null) ? null : parent.GetComponent<CharacterBase>();
		// Colliders on layer 23 are ignored in both trigger callbacks.
		if(other.gameObject.layer == 23)
		{
			return;
		}
		if(target == null)
		{
			return;
		}
		if(m_collidedChara.Contains(target))
		{
			m_collidedChara.Remove(target);
		}
	}

	/// <summary>
	/// 进入到碰撞范围
	/// </summary>
	/// <param name="other"></param>
	void OnTriggerEnter(Collider other)
	{
		// A character is recorded only if all of these hold: it sits on the collider's parent, its
		// tag differs from the source's, its buffer does not make it invincible, it is not an
		// invincible character with the source's role ID, and it is not already recorded.
		Transform parent = other.gameObject.transform.parent;
		
		CharacterBase target = (parent == null) ? null : parent.GetComponent<CharacterBase>();
		if(other.gameObject.layer == 23)
		{
			return;
		}
		
		if(target == null || m_sourceChar == null)
		{
			return;
		}
		if(target.gameObject.tag == m_sourceChar.tag)
		{
			return;
		}
		if(target == null)
		{
			return;
		}
        if (target.BufferMgr.IsInvincible())
        {
            return;
        }
		if(target.RoleID == SourceCharacter.RoleID && target.Invincible)
		{
			return;
		}
		if(m_collidedChara.Contains(target))
		{
			return;
		}

		bool isEnemy = CanAttack(m_sourceChar, target);
		if(isEnemy)
		{
			// Records where the character was touched. Damage itself waits for CollideProcess.
			target.BeHitPosition = other.transform.position;
			m_collidedChara.Add(target);
			++m_collideCount;
		}
	}

	void OnDrawGizmosSelected()
	{
		if(m_bulletAttr.ColliderType == BulletColliderType.Box)
		{
			Gizmos.color = new Color(0f, 0.5f, 0.5f, 0.3f);
			Gizmos.DrawCube(this.transform.position, m_bulletAttr.ColliderSize);
		}
		else if(m_bulletAttr.ColliderType == BulletColliderType.Sphericity)
		{
			Gizmos.color = new Color(0f, 0.5f, 0.5f, 0.3f);
			Gizmos.DrawSphere(this.transform.position, m_bulletAttr.SphererRadius);
		}
	}

	/// <summary>
	/// Prepares the bullet for reuse. The damage timer goes back to one interval, and elapsed time,
	/// the destroy flag, the hit count, targets and shake are cleared. The pause flag is left
	/// unchanged.
	/// </summary>
	public void Reset()
	{
		m_interTimeOfDamage = m_bulletAttr.InterTimeOfDamage;
		m_timeLapsed = 0f;
		m_willDestroy = false;
		m_collideCount = 0;
		m_collidedChara.Clear();
		m_shaked = false;
	}

	/// <summary>
	/// 停止和销毁
	/// </summary>
	public void Stop()
	{
		// Both managers must already exist, built by SetEmitEffect or the world-pose Create. Each
		// is marked invalid before its effects and bullets are destroyed.
		m_bulletEmitter.Valid = false;
		m_effectMgr.Valid = false;
		m_effectMgr.DestroyEffect();
		m_bulletEmitter.DestroyAttachedBullets();
		m_shaked = false;
	}

    /// <summary>
    /// 停止并销毁  attached 子节点的 bullet 和特效
    /// </summary>
	public void Terminate()
	{
		m_bulletEmitter.Valid = false;
		m_effectMgr.Valid = false;
        m_effectMgr.DestoryAllEffect();
		m_bulletEmitter.DestroyAllBullets();
		m_shaked = false;
	}

	/// <summary>
	/// 传递产生者的 bulletEmitter 到 bullet 节点下，方便 产生attached子节点的
	/// </summary>
	private void SetEmitEffect()
    {
        // Creates each manager only once, bound to the parent emitter's effect data. The child
        // emitter takes the parent emitter's source and skill, so bullets it spawns credit the
        // same origin.
        if (m_effectMgr == null)
        {
            m_effectMgr = new EffectManager(CatchedGo, m_bulletAttr == null ? null : m_bulletAttr.EffectAttrs, m_parentEmitter.BuleffData);
            if(m_bulletAttr.EffectAttrs.Count > 0) {
                m_parentEmitter.BuleffData.AddEffectMgr(m_effectMgr);
            }
        }
        if (m_bulletEmitter == null)
        {
            m_bulletEmitter = new BulletEmitter(CatchedGo, m_bulletAttr == null ? null : m_bulletAttr.NewBulletAttrs, m_parentEmitter.BuleffData, m_parentEmitter.Source);
            m_bulletEmitter.Skill = m_parentEmitter.Skill;
            if(m_bulletAttr.NewBulletAttrs.Count > 0) {
                m_parentEmitter.BuleffData.AddEmitter(m_bulletEmitter);
            }
        }
    }

	public void SetSource(GameObject go)
	{
		// Used after the world-pose Create to give the bullet a character. The skill ID comes from
		// this bullet's own emitter when that emitter has a skill.
		m_sourceChar = go.GetComponent<CharacterBase>();
        m_source = go;
        if (m_bulletEmitter != null && m_bulletEmitter.Skill != null)
        {
            m_skillID = m_bulletEmitter.Skill.SkillID;
        }
	}

	/// <summary>
	/// 设置位置
	/// </summary>
	/// <param name="info"></param>
	/// <param name="parentPos"></param>
	public void SetTransform(CreateBulletInfo info, Vector3 parentPos)
	{
        // Unlike Create, StartOffset is added to a world position here instead of being local to a
        // parent.
        CatchedTrans.position = info.StartOffset + parentPos;
		CatchedTrans.localScale = info.Scale;
        CatchedTrans.localEulerAngles = info.Rotation;
        m_direction = Quaternion.Euler(info.Direction) * CatchedTrans.forward;
		SetDirection();
        SetCreatePos(info);
	}

	/// <summary>
	/// 设置产生者
	/// </summary>
	/// <param name="go"></param>
	private void SetParent(GameObject go)
	{
		// A parent bullet passes on its source and skill, so chained bullets credit the original
		// caster. Otherwise the object itself is the source, and the skill ID comes from its
		// current skill. With no object, source fields are cleared but the skill ID is kept.
		if(go != null)
		{
			m_parentBullet = go.GetComponent<Bullet>();
			if(m_parentBullet != null)
			{
				m_sourceChar = m_parentBullet.m_sourceChar;
				m_source = m_parentBullet.m_source;
				m_skillID = m_parentBullet.m_skillID;
			}
			else
			{
				m_sourceChar = go.GetComponent<CharacterBase>();
				m_source = go;
                if (m_sourceChar != null && m_sourceChar.CurrentSkill != null)
                {
                    m_skillID = m_sourceChar.CurrentSkill.SkillID;
                }
			}
		}
		else
		{
			m_sourceChar = null;
			m_parentBullet = null;
			m_source = null;
		}
	}

	/// <summary>
	/// 设置飞行方向
	/// </summary>
	private void SetDirection()
	{
	}

	/// <summary>
	/// Tilts the bullet to follow the floor ahead of the source. A ray cast 20 units down from 10
	/// units above the point one unit in front of the character finds the floor; the bullet then
	/// pitches toward that point and shifts vertically by GetHeight. Nothing changes when there is
	/// no source or no floor hit.
	/// </summary>
	private void SetCreatePos(CreateBulletInfo info)
    {
        if (m_sourceChar == null)
            return;
        Vector3 Pos = m_sourceChar.CatchedTrans.position + m_sourceChar.CatchedTrans.forward;
        Pos.y += 10f;
        RaycastHit Target;
        int Layer = LayerMask.NameToLayer("Floor");
        // Turns the layer index into a mask; for example, index 8 gives 256.
        Layer = 1 << Layer;
        if (Physics.Raycast(Pos, Vector3.down, out Target, 20f, Layer))
        {
            Vector3 DirPoint = (Target.point - m_sourceChar.CatchedTrans.position).normalized;
            Vector3 ForwardPoint = Target.point - m_sourceChar.CatchedTrans.position;
            ForwardPoint.y = 0f;
            ForwardPoint.Normalize();
            float DirY = GetHeight(Target.point, DirPoint);
            float RotateX = Vector3.Angle(ForwardPoint, DirPoint);
            // Angle returns an unsigned value, so the sign comes from whether the floor point is
            // above the character, and a positive X angle pitches down. Example: on a level
            // character, floor one unit ahead and one unit lower gives DirPoint.y ≈ -0.707 and a
            // 45 degree downward pitch.
            if (DirPoint.y > 0)
                RotateX = -RotateX;
            CatchedTrans.localRotation = CatchedTrans.localRotation * Quaternion.Euler(RotateX, 0, 0);
            // Rebuilds the direction from the tilted forward so movement follows the slope.
            m_direction = Quaternion.Euler(info.Direction) * CatchedTrans.forward;            
            CatchedTrans.position = new Vector3(CatchedTrans.position.x, CatchedTrans.position.y + DirY, CatchedTrans.position.z);
        }
    }

    /// <summary>
    /// Returns dir.y scaled by the absolute cosine of the angle between GameCommon's direction to
    /// the point and the source's forward. At 0 degrees the full dir.y applies (for example
    /// -0.707); at 90 degrees the shift is 0.
    /// </summary>
    float GetHeight(Vector3 point, Vector3 dir)
    {
        Vector3 CameraForward = GameCommon.Instance.GetDirect(m_sourceChar.CatchedTrans.position, point);
        
        float Angle = Vector3.Angle(CameraForward, m_sourceChar.CatchedTrans.forward);
        float HAngle = Mathf.Abs(Mathf.Cos(Angle * Mathf.Deg2Rad));

        return dir.y * HAngle;
    }

	private bool CanAttack(CharacterBase sbase, CharacterBase bbase)
	{
        return true;
	}

	private void DestroyProcess()
	{
		// The flag makes teardown run once, even when lifetime and collision both trigger it.
		// Spawned bullets go back to their emitter; otherwise the GameObject is destroyed. Unity
		// defers that destruction to the end of the frame, so the effect cleanup after it still
		// runs.
		if(m_willDestroy)
		{
			return;
		}
		m_willDestroy = true;
		if(m_bulletAttr == null)
		{
			return;
		}
		m_bulletEmitter.OnDestroy();
		m_effectMgr.OnDestroy();
		if(m_parentEmitter != null)
		{
			m_parentEmitter.DestroyBullet(this);
		}
		else
		{
			GameObject.Destroy(CatchedGo);
		}
		m_effectMgr.DestroyEffect();
	}

	public void DestoryProcessByCondition()
	{
        DestroyProcess();
	}

	private void CollideProcess()
	{
		if(m_bulletAttr == null || m_willDestroy)
		{
			return;
		}
		// With a positive interval, passes run at elapsed 0 and then each time elapsed time
		// reaches the next threshold, which moves forward one interval per pass. With 0.5, passes
		// run at 0 and then on the first frames at or after 0.5, 1.0 and so on. Targets stay
		// listed between passes, so a character inside the bullet is hit on every pass until it
		// leaves.
		if(m_bulletAttr.InterTimeOfDamage > 0f)
		{
			if(m_timeLapsed >= m_interTimeOfDamage)
			{
				m_interTimeOfDamage += m_bulletAttr.InterTimeOfDamage;
			}
			else if(m_timeLapsed != 0f && m_timeLapsed < m_interTimeOfDamage)
			{
				return;
			}
		}
		// 被击中的角色
		List<CharacterBase> canBeHitList = new List<CharacterBase>();
		// 被击Buffer
		CanTriggerBuffer(m_bulletAttr);
		for(int i = 0, max = m_collidedChara.Count; i < max; ++i)
		{
			// Hit skips dead or not-yet-started characters, so canBeHitList can be shorter than
			// m_collidedChara.
			Hit(m_collidedChara[i], canBeHitList);
		}
		
		// 判断 子弹 击中敌人之后的后续事件（爆炸音效、）
		if(canBeHitList.Count > 0)
		{
			SendMsgPlayerExplode(canBeHitList);
			PlayBulletCrashSound(canBeHitList);
		}
		
		// The emitter and effects react whenever any target is listed, including targets that Hit
		// skipped.
		if(m_collidedChara.Count > 0)
		{
			m_bulletEmitter.OnCollide();
			m_effectMgr.OnCollide();
		}
		
		// Bit 2 turns on destruction by collision. With bit 1 also set, a currently listed target
		// is needed; otherwise any enemy entered since creation or Reset is enough.
		if((m_bulletAttr.DestroyType & 2) != 0)
		{
			if((m_bulletAttr.DestroyType & 1) != 0)
			{
				if(m_collidedChara.Count > 0)
				{
					DestroyProcess();
				}
			}
			else if(m_collideCount > 0)
			{
				DestroyProcess();
			}
		}
		// Without an interval, targets are dropped after each pass. Since OnTriggerEnter adds a
		// character only on entry, each entry then yields one hit.
		if(m_bulletAttr.InterTimeOfDamage <= 0f)
		{
			m_collidedChara.Clear();
		}
	}

    void PlayBulletCrashSound(List<CharacterBase> canBeHitList)
    {
    }

    void SendMsgPlayerExplode(List<CharacterBase> canBeHitList)
    {
    }

	private void Hit(CharacterBase character, List<CharacterBase> canBeHitList)
	{
        if (character == null || !character.IsStarted)
            return;
        if(character.Dead || character.CurrentStateType == ActStateType.Dead)
        {
            return;
        }
		// The character counts as hit even without a source character, but BeHit is called only
		// when there is one. The height passed is 80% of the source's; for example, height 2 gives
		// 1.6.
		canBeHitList.Add(character);
        if (m_sourceChar != null)
        {
            character.BeHit(Attribute, CatchedTrans.position, m_sourceChar == null ? -1f : m_sourceChar.Height * 0.8f, CatchedTrans.forward, m_sourceChar);
        }
	}

    public void CanTriggerBuffer(BulletAttr attr)
    {
        BulletTable table = (BulletTable)TableManager.GetTableData((int)TableID.BulletTableID, attr.ID);
        // Only bullets whose table row has isDirectBullet 1 apply buffs. The buffs go to the
        // player's current hero, with that hero as caster. Durations are stored in milliseconds,
        // so 2000 becomes 2 seconds.
        if(table != null && table.isDirectBullet == 1)
        {
            if(table == null || table.buffOnTarget == null)
            {
                return;
            }
            for(int i = 0, max = table.buffOnTarget.Length; i < max; ++i)
            {
                BuffTable buffTable = (BuffTable)TableManager.GetTableData((int)TableID.BuffTableID, table.buffOnTarget[i].id);
                if(buffTable == null)
                {
                    continue;
                }
                Player.Instance.CurHero.AddBuffer(buffTable.buffID, (float)buffTable.duration * 0.001f, Player.Instance.CurHero);
            }
        }
    }

    /// <summary>
    /// 暂停移动
    /// </summary>
	public void Pause()
	{
		// Freezes only this bullet. Update skips all its work until Play is called.
		m_pause = true;
	}

    /// <summary>
    /// 继续移动
    /// </summary>
	public void Play()
	{
		m_pause = false;
	}

    public void OnDestroy()
    {
        // When this object is destroyed, each child Effect is handed back through Recycle.
        for (int i = 0, max = CatchedGo.transform.childCount; i < max; ++i)
        {
            Effect effect = CatchedGo.transform.GetChild(i).GetComponent<Effect>();
            if (effect != null)
            effect.Recycle();
        }
    }
}

/*
 * Manages one spawned visual effect object. The static CreateEffect loads a prefab by ID,
 * instantiates it, places it under an optional parent or named bone, and adds this component; the
 * pooled path instead reuses an existing object through Spawn, Init and a deferred ResetPlay.
 * Update counts scaled time against a lifetime, where zero means the effect runs until it is
 * closed. On expiry, an effect with Attr set is stopped, reported through DestroySelf and handed
 * to EffectPoolMgr, and any other effect is destroyed. Pause, Play, Stop and ResetPlay act on the
 * particle systems, legacy animations, trail renderers and Delay components cached in Awake and
 * Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour
{
    /// <summary>
    /// Name of the descendant transform the effect is parented under, copied from the attribute;
    /// when it is empty or no transform matches, the given parent itself is used.
    /// </summary>
    [HideInInspector]
    public string BoneName;

    /// <summary>
    /// Filled in Awake with this GameObject; Close checks it before recycling or destroying.
    /// </summary>
    [HideInInspector]
    public GameObject CatchedGo = null;

    [HideInInspector]
    public Transform CatchedTrans = null;

    /// <summary>
    /// 特效ID
    /// </summary>
    [HideInInspector]
    public int EffectID = 0;

    /// <summary>
    /// 若Attr有意义表明该特效位于特效池子中
    /// </summary>
    [HideInInspector]
    public EffectAttr Attr = null;

    /// <summary>
    /// These are the prefab's original local scale, position and Euler angles, set through
    /// SetEffectOriginalData. Init offsets or multiplies the attribute's values onto them, so they
    /// must be filled before a pooled Init.
    /// </summary>
    public Vector3 mOriScale;

    public Vector3 mOriPosition;

    public Vector3 mOriAngle;

    /// <summary>
    /// 开始播放特效的时间
    /// </summary>
    private float m_timeLapsed = 0f;

    /// <summary>
    /// 是否已经开始计时
    /// </summary>
    private bool m_isStarted = false;

    /// <summary>
    /// 特效生命周期
    /// </summary>
    private float m_lifeTime;

    /// <summary>
    /// 删除特效
    /// </summary>
    public Action<Effect> DestroySelf = null;

    /// <summary>
    /// 所有的ParticleSystem
    /// </summary>
    private ParticleSystem[] m_particals;
    /// <summary>
    /// Start fills this with the ParticleSystems on this object and its children. Inactive ones are
    /// left out, because GetComponentsInChildren is called without includeInactive.
    /// </summary>
    public ParticleSystem[] Particals
    {
        get { return m_particals; }
        set { m_particals = value; }
    }

    /// <summary>
    /// 所有的Animation
    /// </summary>
    private Animation[] m_animations;
    public Animation[] Animations
    {
        get { return this.m_animations; }
        set { this.m_animations = value; }
    }

    /// <summary>
    /// Maps each TrailRenderer under the effect to the trail time read in Start. Stop zeroes the
    /// times to clear trails, and ResetPlay writes the stored values back.
    /// </summary>
    Dictionary<TrailRenderer, float> m_rendererTable = new Dictionary<TrailRenderer, float>();
    /// <summary>
    /// Unity runs Awake as soon as AddComponent adds this to an active object, so CatchedTrans is
    /// ready before CreateEffect(EffectAttr, ...) calls SetCreatePos. The Delay components cached
    /// here are used later by Init and Stop.
    /// </summary>
    private void Awake()
    {
        CatchedGo = this.gameObject;
        CatchedTrans = transform;
        m_effectDelays = GetComponentsInChildren<Delay>();
    }

    /// <summary>
    /// Runs before the first Update, after the creation code has set the lifetime. Until it has
    /// run, Pause, Play, Stop and ResetPlay find null arrays and skip the particle and animation
    /// steps.
    /// </summary>
    public void Start()
    {
        //不能够使用attr中m_attacker中的CatchedGo来找特效挂载点，因为IsAttached属性并不一定为真
        this.m_particals = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        this.m_animations = this.gameObject.GetComponentsInChildren<Animation>();
        TrailRenderer[] renders = this.gameObject.GetComponentsInChildren<TrailRenderer>();
        if (renders != null)
        {
            for (int i = 0; i < renders.Length; ++i)
            {
                this.m_rendererTable.Add(renders[i], renders[i].time);
            }
        }
    }

    /// <summary>
    /// Only restarts the lifetime clock; playback state and position are left as they are.
    /// </summary>
    public void Reset()
    {
        this.m_timeLapsed = 0;
    }

    /// <summary>
    /// 根据effectID创建特效
    /// </summary>
    /// <param name="effectID"></param>
    /// <param name="position">相对于父级节点的位置</param>
    /// <param name="scale">缩放比例</param>
    /// <param name="rotation">旋转的量</param>
    /// <param name="parentGo">父级节点</param>
    /// <param name="isAttached">特效是否附在角色身上</param>
    /// <param name="isRelative">特效的位置是否与父级拥有相同的位置</param>
    /// <param name="lifeTime">特效生命周期，最好是附在角色身上的特效不设置生命周期</param>
    /// <returns></returns>
    public static Effect CreateEffect(int effectID, Vector3 position, Vector3 scale,
        Vector3 rotation, GameObject parentGo, bool isAttached = true, bool isRelative = true, float lifeTime = 0,
        string boneName = null)
    {
        GameObject prefabGo = null;
        // Returns null when the asset can't be loaded or isn't a GameObject, so callers must check
        // the result.
        UnityEngine.Object pfGo = ResourceMgr.LoadAsset(effectID, RegularResType.Effect, true, true);
        if (pfGo != null)
        {
            prefabGo = GameObject.Instantiate(pfGo) as GameObject;
        }
        else
            return null;

        if (prefabGo == null) return null;

        // Replaces parentGo with the first transform in its hierarchy, the parent itself included,
        // whose name equals boneName. With no match the original parent stays.
        if (!string.IsNullOrEmpty(boneName) && parentGo != null)
        {

            Transform[] boneTrans = parentGo.GetComponentsInChildren<Transform>();
            for (int i = 0; i < boneTrans.Length; i++)
            {
                if (boneTrans[i].name == boneName)
                {
                    parentGo = boneTrans[i].gameObject;
                    break;
                }
            }
        }

        // The prefab's own local transform is kept, so the caller's position and rotation act as
        // offsets on top of it and scale acts as a per-axis factor; for example, prefab scale
        // (2,2,2) with scale (1,0.5,1) gives (2,1,2).
        Vector3 scaleOriginal = prefabGo.transform.localScale;
        Vector3 positionOriginal = prefabGo.transform.localPosition;
        Vector3 rotationOriginal = prefabGo.transform.localEulerAngles;

        //在此挂接父级节点是为了相对于父级节点做位移操作
        if (parentGo != null && isRelative)
        {
            prefabGo.transform.parent = parentGo.transform;
        }
        else if (parentGo == null && isAttached)
        {
            // An attached effect with nothing to attach to gets a 0.1 second lifetime, so Update
            // clears it almost at once rather than it running with the unlimited lifetime 0.
            lifeTime = 0.1f;
        }

        prefabGo.transform.localPosition = position + positionOriginal;
        prefabGo.transform.localScale = Vector3.Scale(scale, scaleOriginal);
        prefabGo.transform.localEulerAngles = rotationOriginal + rotation;

        // A detached effect is unparented here and keeps the world pose it already has, which is
        // relative to the parent if isRelative parented it above. An attached but non-relative
        // effect is parented only now, so the values above were world values, and the parent
        // setter keeps that world pose.
        if (!isAttached)
        {
            prefabGo.transform.parent = null;
        }
        else if (!isRelative)
        {
            if (parentGo != null)
                prefabGo.transform.parent = parentGo.transform;
        }


        // AddComponent runs Awake at once; the lifetime is set afterwards, before Start and the
        // first Update read it.
        Effect effect = prefabGo.AddComponent<Effect>();
        effect.m_lifeTime = lifeTime;
        return effect;
    }

    /// <summary>
    /// 静态方法创建一个特效
    /// </summary>
    /// <param name="effectID"></param>
    /// <param name="parentGo"></param>
    /// <returns></returns>
    public static Effect CreateEffect(int effectID, GameObject parentGo)
    {
        //prefab里的位置是相对于无作用
        return CreateEffect(effectID, Vector3.zero, Vector3.one, Vector3.zero,
            parentGo, false, false, 0, parentGo.name);
    }

    /// <summary>
    /// 设置特效节点的位置
    /// </summary>
    /// <param name="info"></param>
    /// <param name="source"></param>
    private void SetCreatePos(EffectAttr info, CharacterBase source)
    {
        if (source == null)
            return;
        // Casts 20 units straight down from 10 units above the effect, hitting only the Floor
        // layer, so floor up to 10 units above or below the effect is found.
        Vector3 pos = CatchedTrans.position;
        pos.y += 10;
        RaycastHit hit;
        int layer = LayerMask.NameToLayer("Floor");

        layer = 1 << layer;
        if (Physics.Raycast(pos, Vector3.down, out hit, 20, layer))
        {
            // Example: with the source at (0,0,0), the effect at (4,0,0) and the floor hit at
            // (4,2,0), dir is about (0.894,0.447,0) and both flat directions are (1,0,0). The
            // angle is 0, length stays 4, and the effect rises by 0.447*4, about 1.79.
            Vector3 dir = (hit.point - source.CatchedTrans.position).normalized;
            Vector3 dir1 = GameCommon.Instance.GetDirect(source.CatchedTrans.position, hit.point);
            Vector3 dir2 = GameCommon.Instance.GetDirect(source.CatchedTrans.position, CatchedTrans.position);
            float length = GameCommon.Instance.GetDistance(source.CatchedTrans.position, CatchedTrans.position);
            float angle = Vector3.Angle(dir1, dir2);
            // Projects the flat source-to-effect distance onto the flat source-to-hit direction;
            // Abs keeps the length positive, so the sign of dir.y alone decides up or down.
            length = Mathf.Abs(length * Mathf.Cos(angle * Mathf.Deg2Rad));
            CatchedTrans.position = new Vector3(CatchedTrans.position.x, CatchedTrans.position.y + dir.y * length, CatchedTrans.position.z);
        }
    }
    /// <summary>
    /// 静态方法创建一个特效
    /// </summary>
    /// <param name="attr"></param>
    /// <param name="parentGo"></param>
    /// <returns></returns>
    public static Effect CreateEffect(EffectAttr attr, GameObject parentGo)
    {
        // Returns null for a null attribute or a failed load. Otherwise the effect is tagged with
        // the attribute, which makes Close, Update and Recycle hand it to EffectPoolMgr instead of
        // destroying it.
        if (attr == null) return null;
        Effect effect = CreateEffect(attr.ID, attr.Position, attr.Scale, attr.Rotation, parentGo, attr.IsAttached, attr.IsRelative, attr.LifeTime, attr.BoneName);
        if (effect != null)
        {
            effect.BoneName = attr.BoneName;
            effect.Attr = attr;
            effect.EffectID = attr.ID;
            if (parentGo != null)
            {
                // Ground placement through SetCreatePos happens only when the original parent, not
                // the bone found inside it, carries a CharacterBase.
                CharacterBase source = parentGo.GetComponent<CharacterBase>();
                if (source != null)
                {
                    effect.SetCreatePos(effect.Attr, source);
                }
            }
        }

        return effect;
    }

    /// <summary>
    /// 重置特效
    /// </summary>
    /// <param name="attr">特效配置属性</param>
    /// <param name="parentGo">特效的父级</param>
    /// <param name="go">特效物体</param>
    public void Init(EffectAttr attr, GameObject parentGo, GameObject go)
    {
        //记录下特效属性
        BoneName = attr.BoneName;
        Attr = attr;
        // Init repeats CreateEffect's bone lookup and placement on an existing object, using the
        // stored mOri values instead of reading the prefab. If SetEffectOriginalData has not run,
        // those values are zero and the resulting scale is zero.
        this.m_lifeTime = attr.LifeTime;
        // Restarting the clock gives a reused effect its full lifetime again.
        Reset();
        if (!string.IsNullOrEmpty(BoneName) && parentGo != null)
        {

            Transform[] boneTrans = parentGo.GetComponentsInChildren<Transform>();
            for (int i = 0; i < boneTrans.Length; i++)
            {
                if (boneTrans[i].name == BoneName)
                {
                    parentGo = boneTrans[i].gameObject;
                    break;
                }
            }
        }
        //在此挂接父级节点是为了相对于父级节点做位移操作
        if (parentGo != null && attr.IsRelative)
        {
            go.transform.parent = parentGo.transform;
        }
        else if (parentGo == null && attr.IsAttached)
        {
            this.m_lifeTime = 0.1f;
        }

        go.transform.localPosition = attr.Position + this.mOriPosition;
        go.transform.localScale = Vector3.Scale(attr.Scale, this.mOriScale);
        go.transform.localEulerAngles = this.mOriAngle + attr.Rotation;

        if (!attr.IsAttached)
        {
            go.transform.parent = null;
        }
        else if (!attr.IsRelative)
        {
            if (parentGo != null)
                go.transform.parent = parentGo.transform;
        }

        // 根据特性设置特效的节点
        Effect effect = go.GetComponent<Effect>();
        // When go is this object, as in Spawn, this is the same component. EffectID is only set
        // here.
        if (effect != null)
        {
            effect.BoneName = attr.BoneName;
            effect.Attr = attr;
            effect.EffectID = attr.ID;
        }

        // Here parentGo may already be the matched bone, so the CharacterBase lookup is made on
        // the bone, unlike CreateEffect(EffectAttr, GameObject).
        if (parentGo != null)
        {
            CharacterBase source = parentGo.GetComponent<CharacterBase>();
            if (source != null)
            {
                SetCreatePos(this.Attr, source);
            }
        }
        // Tells each Delay to show again; Stop calls StopEffect on the same list.
        if (m_effectDelays != null)
        {
            for (int i = 0; i < m_effectDelays.Length; i++)
            {

                m_effectDelays[i].ShowEffect();

            }
        }
    }


    /// <summary>
    /// 设置特效的原始瑟缩放数据、旋转数据、位置数据
    /// </summary>
    public void SetEffectOriginalData(Vector3 scale, Vector3 angle, Vector3 pos)
    {
        this.mOriPosition = pos;

        this.mOriAngle = angle;

        this.mOriScale = scale;
    }

    /// <summary>
    /// Sets the local position, which is also the world position when the effect has no parent;
    /// EffectManager uses it that way with the bullet's saved position.
    /// </summary>
    public void SetTransform(EffectAttr attr, Vector3 parentPos)
    {
        CatchedTrans.localPosition = attr.Position + parentPos;
    }

    /// <summary>
    /// 关闭特效
    /// </summary>
    public void Close()
    {
        // Unity's null check is true before Awake has run or after the object is destroyed, and
        // then nothing happens.
        if (CatchedGo != null)
        {
            //在对象池中直接回收，否则直接删除
            if (Attr != null)
                Recycle();
            else
                GameObject.Destroy(this.CatchedGo);
        }
    }

    /// <summary>
    /// 计时销毁，FixedUpdate().Update().LateUpdate()中使用Time.TimeScale取得的值是时间缩放之后的大小
    /// Unity也提供了一个获取真实值的方法Time.realtimeSinceStartup
    /// </summary>
    public void Update()
    {
        // While paused, the lifetime clock stops as well.
        if (m_pause) return;

        float dtime = Time.deltaTime;
        m_timeLapsed += dtime;
        // A zero lifetime never expires. Example: a lifetime of 2 at 60 fps expires on about the
        // 120th frame, and timeScale 0 freezes the count.
        if (m_lifeTime != 0 && m_timeLapsed >= m_lifeTime)
        {
            if (Attr != null)
            {
                Recycle();
            }
            else
            {
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    public void Pause()
    {
        // Freezes every animation state and pauses particle systems together with their children.
        // Play undoes this but sets speed back to 1, whatever it was before.
        m_pause = true;
        if (m_animations != null)
        {
            foreach (Animation i in m_animations)
            {
                foreach (AnimationState j in i)
                {
                    j.speed = 0;
                }
            }
        }

        if (m_particals != null)
        {
            foreach (ParticleSystem i in m_particals)
            {
                i.Pause(true);
            }
        }

    }

    /// <summary>
    /// 是否暂停
    /// </summary>
    bool m_pause = false;

    public void Play()
    {
        m_pause = false;
        if (m_animations != null)
        {
            foreach (Animation i in m_animations)
            {
                foreach (AnimationState j in i)
                {
                    j.speed = 1;
                }
            }
        }

        if (m_particals != null)
        {
            foreach (ParticleSystem i in m_particals)
            {
                i.Play(true);
            }
        }

    }

    /// <summary>
    /// 停止特效，相当于从来未播放，并且，运动中的再次回到起点，重新从起始位置 播放
    /// </summary>
    public void Stop()
    {
        if (m_animations != null)
        {
            foreach (Animation i in m_animations)
            {
                i.Stop();
            }
        }

        if (m_particals != null)
        {
            foreach (ParticleSystem i in m_particals)
            {
                i.Stop();
            }
        }

        // Zeroing the trail time clears drawn trails; the original times stay in the table for
        // ResetPlay.
        if (m_rendererTable.Count > 0)
        {
            var p = m_rendererTable.Keys.GetEnumerator();

            while (p.MoveNext())
            {
                p.Current.time = 0;
            }
        }

        if (m_effectDelays != null)
        {
            for (int i = 0; i < m_effectDelays.Length; i++)
            {

                m_effectDelays[i].StopEffect();

            }
        }
    }

    public void ResetPlay()
    {
        // Clears the pause flag, rewinds every animation state to time 0 at speed 1 and plays the
        // default clip. Then it restarts each particle system and restores the trail times saved
        // in Start.
        m_pause = false;

        if (m_animations != null)
        {
            foreach (Animation i in m_animations)
            {
                foreach (AnimationState j in i)
                {
                    j.speed = 1;
                    j.time = 0;
                }
                i.Play();
            }
        }

        if (m_particals != null)
        {
            foreach (ParticleSystem i in m_particals)
            {
                // Simulate(0), with its default restart argument, resets the system to its start
                // before Play.
                i.Simulate(0);
                i.Play();
            }
        }

        if (m_rendererTable.Count > 0)
        {
            var p = m_rendererTable.GetEnumerator();

            while (p.MoveNext())
            {
                p.Current.Key.time = p.Current.Value;
            }
        }
    }

    void OnDestroy()
    {
        // Drops the cached references when Unity destroys the object.
        m_animations = null;
        m_particals = null;
        m_rendererTable.Clear();
    }

    public void Recycle()
    {
        // Only effects with Attr set are handled. The order is Stop, then DestroySelf so an owning
        // EffectManager drops it from its list, then EffectPoolMgr takes it back.
        if (Attr != null)
        {
            Stop();
            if (DestroySelf != null)
            {
                DestroySelf(this);
            }
            Singleton<EffectPoolMgr>.Instance.Recycle(this);
        }
    }

    IEnumerator DelayResetPlay()
    {
        // Waits until the end of the current frame, so the restart runs after Init has placed the
        // object in this frame.
        yield return new WaitForEndOfFrame();

        ResetPlay();
    }

    public void Spawn(EffectAttr eAttr, GameObject parent)
    {
        // Places the reused object, then restarts playback later in the frame; StartCoroutine
        // needs this GameObject to be active.
        Init(eAttr, parent, gameObject);

        StartCoroutine(DelayResetPlay());
    }

    public void Destruct()
    {
        // Inactive objects are not destroyed by this call.
        if (gameObject.activeInHierarchy)
        {
            GameObject.Destroy(gameObject);
        }
    }
    /// <summary>
    /// 强制销毁列表中的特效
    /// </summary>
    /// <param name="effect"></param>
    public static void RecycleAll(Effect[] effect)
    {
        // Recycle ignores entries without Attr, so non-pooled effects in the array are left in
        // place; entries must not be null.
        int count = effect.Length;

        for (int i = 0; i < count; i++)
        {
            effect[i].Recycle();
        }
    }
    /// <summary>
    /// 销毁所有parent下的特效
    /// </summary>
    /// <param name="parent"></param>
    public static void RecycleByParent(GameObject parent)
    {
        // Collects the active Effect components on parent and its descendants, parent included;
        // inactive ones are not found.
        Effect[] allEffects = parent.GetComponentsInChildren<Effect>();

        if (allEffects.Length > 0)
        {
            RecycleAll(allEffects);
            allEffects = null;
        }

    }

    /// <summary>
    /// 特效发生时间
    /// </summary>
    Delay[] m_effectDelays = null;
}

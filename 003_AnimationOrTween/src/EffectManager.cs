/*
 * Schedules the effects of one bullet from a list of EffectAttr. The constructor only sorts the
 * attributes by CreateType into timed-once, repeating, on-collide and on-destroy lists, and
 * nothing is spawned until Update, OnCollide or OnDestroy runs. Spawns from Update and OnDestroy
 * go through EffectPoolMgr and are tracked in m_effects, with EffectDestroySelf as their
 * DestroySelf callback, so recycling removes them. EffectCount drops by one per spawn, and at zero
 * Valid turns false and Update stops. Enable turns false when tracked effects run out after that,
 * or when the destroy methods clear them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 负责创建特效和销毁特效，对于一个子弹上的所有特效管理都
/// 由EffectManager管理
/// </summary>
public class EffectManager
{
    /// <summary>
    /// 父级节点
    /// </summary>
    private GameObject m_parentGo;

    /// <summary>
    /// 表示已经过去的时间
    /// </summary>
    private float m_timeLapsed = 0f;

    /// <summary>
    /// 当前所有被创建的特效
    /// </summary>
    List<Effect> m_effects = new List<Effect>();

    /// <summary>
    /// 在某一时刻创建特效的信息
    /// </summary>
    List<EffectCreateInfo> m_effectsOnceByTime = new List<EffectCreateInfo>();

    /// <summary>
    /// 间隔某一段时间创建特效的信息
    /// </summary>
    List<EffectCreateInfo> m_effectsLoopByTime = new List<EffectCreateInfo>();

    /// <summary>
    /// 子弹销毁时要创建的特效信息
    /// </summary>
    List<EffectCreateInfo> m_effectsWhenDestroy = new List<EffectCreateInfo>();

    /// <summary>
    /// 子弹碰撞时要创建的特效
    /// </summary>
    List<EffectCreateInfo> m_effectsWhenCollide = new List<EffectCreateInfo>();

    /// <summary>
    /// 所有要创建的特效的信息
    /// </summary>
    private List<EffectCreateInfo> m_effectInfo = new List<EffectCreateInfo>();

    /// <summary>
    /// 是否有效，set当创建过的特效都销毁了之后就变成false
    /// </summary>
    public bool Valid = true;

    /// <summary>
    /// enable
    /// </summary>
    public bool Enable = true;

    /// <summary>
    /// 为碰撞事件播放的特效是否创建过
    /// </summary>
    public bool Collided = false;

    /// <summary>
    /// 所有要创建的特效的数量
    /// </summary>
    private int effectCount = 0;
    /// <summary>
    /// Writing a value of 0 or less also sets Valid false, which Update checks first. The
    /// constructor assigns the field directly, so an empty attribute list leaves Valid true.
    /// </summary>
    public int EffectCount
    {
        get { return effectCount; }
        set 
        { effectCount = value;
          if (effectCount <= 0)
          {
              Valid = false;
          }
        }
    }


    /// <summary>
    /// 特效位置
    /// </summary>
    private Vector3 m_parentPos = Vector3.zero;

    /// <summary>
    /// Example: attributes [OnceInTime, TimeInterval, OnceCollide] go one to each list and set
    /// effectCount to 3. An attribute with any other CreateType is counted but placed in no list.
    /// </summary>
    public EffectManager(GameObject parent, List<EffectAttr> effectAttrs, BulletEffectData data)
    {
        this.m_parentGo = parent;
        Valid = true;
        //记录要创建的特效的信息，这里还没有真正创建特效
        if (effectAttrs != null)
        {
            for (int i = 0, max = effectAttrs.Count; i < max; i++)
            {
                EffectAttr eAttr = effectAttrs[i];

                EffectCreateInfo info = new EffectCreateInfo();
                info.HasBeenCreated = false;
                info.Attribute = eAttr;
                info.TimeLapsed = 0;

                switch (eAttr.CreateType)
                {
                    case CreateBulletType.OnceInTime:
                        this.m_effectsOnceByTime.Add(info);
                        break;

                    case CreateBulletType.TimeInterval:
                        this.m_effectsLoopByTime.Add(info);
                        break;

                    case CreateBulletType.OnceCollide:
                        this.m_effectsWhenCollide.Add(info);
                        break;

                    case CreateBulletType.OnceDestroy:
                        this.m_effectsWhenDestroy.Add(info);
                        break;

                    default:
                        break;
                }
            }
            effectCount = effectAttrs.Count;
        }
    }

    /// <summary>
    /// 使特效恢复到创建出来的状态
    /// </summary>
    public void ResetEffect()
    {
        // Restarts the lifetime clocks of live effects and re-arms the timed-once and repeating
        // entries. The collide and destroy entries, Collided, EffectCount and Valid are untouched.
        for (int i = 0, max = m_effects.Count; i < max; i++)
        {
            m_effects[i].Reset();
        }

        for (int i = 0, max = m_effectsOnceByTime.Count; i < max; i++)
        {
            EffectCreateInfo info = m_effectsOnceByTime[i];
            info.HasBeenCreated = false;
            info.TimeLapsed = 0;
            // EffectCreateInfo is a struct, so the modified copy must be stored back into the list
            // or the change is lost.
            m_effectsOnceByTime[i] = info;
        }

        for (int i = 0, max = m_effectsLoopByTime.Count; i < max; i++)
        {
            EffectCreateInfo info = m_effectsLoopByTime[i];
            info.HasBeenCreated = false;
            info.TimeLapsed = 0;
            m_effectsLoopByTime[i] = info;
        }

        m_timeLapsed = 0;
    }

    /// <summary>
    /// 销毁特效，只销毁生命周期无限的特效
    /// </summary>
    public void DestroyEffect()
    {
        // With nothing tracked, it only disables the manager.
        int count = m_effects.Count;
        if (count <= 0)
        {
            Enable = false; 
            return;
        }

        // Iterates a copy, because both Recycle's DestroySelf callback and the Remove below shrink
        // m_effects.
        List<Effect> vList = new List<Effect>();
        vList.AddRange(m_effects.ToArray());
        for (int i = 0; i < count; i++)
        {
            // Effects with a positive lifetime are left to expire in Effect.Update, and only
            // unlimited ones are recycled; every tracked effect needs a non-null Attr here.
            if (vList[i].Attr.LifeTime > 0)
            {
                continue;
            }
            vList[i].Recycle(); 
            m_effects.Remove(vList[i]);
        }

        vList.Clear();
    }

    /// <summary>
    /// 销毁所有的特效
    /// </summary>
    public void DestoryAllEffect()
    {
        // Same copy-then-recycle pattern without the lifetime filter. Remove after Recycle does
        // nothing when the callback already removed the entry.
        int count = m_effects.Count;
        List<Effect> vList = new List<Effect>();
        vList.AddRange(m_effects.ToArray());
        for (int i = 0; i < count; i++)
        {
            vList[i].Recycle();
            m_effects.Remove(vList[i]);
        }
        vList.Clear();
        Enable = false;
    }

    /// <summary>
    /// 隐藏特效
    /// </summary>
    public void HideEffect()
    {
        // Deactivates only effects with lifetime 0, leaving timed ones visible; the list itself is
        // not changed.
        int i = 0;

        int count = m_effects.Count;
        while(count > 0 && count > i)
        {
            //于生命周期为0的特效是角色自身的特效
            if (m_effects[i].Attr.LifeTime > 0)
            {
                i++;
            }
            else
            {
                m_effects[i].CatchedGo.SetActive(false);
                count = m_effects.Count;
                i++;
            }

        }
        
    }

    /// <summary>
    /// 取消隐藏特效
    /// </summary>
    public void UnhideEffect()
    {
        // Reactivates every tracked effect, timed ones included.
        for (int i = 0, max = m_effects.Count; i < max; i++)
        {
            m_effects[i].CatchedGo.SetActive(true);
        }
    }

    /// <summary>
    /// 根据时间的变化创建特效
    /// </summary>
    /// <param name="deltaTime"></param>
    public void Update(float deltaTime)
    {
        // Nothing is spawned once Valid is false, including one-shot entries that OnDestroy queued
        // with a delay.
        if (!Valid) return;

        m_timeLapsed += deltaTime;

        //在某个时间创建出来的特效，创建之后销毁
        for (int i = 0, max = m_effectsOnceByTime.Count; i < max; i++)
        {
            // Example: TimeDelay 0.5 with 0.2 s steps fires on the third step (0.6 ≥ 0.5), and
            // only once. Later steps only keep adding to TimeLapsed.
            EffectCreateInfo info = m_effectsOnceByTime[i];
            info.TimeLapsed += deltaTime;
            if (info.TimeLapsed >= info.TimeDelay && !info.HasBeenCreated)
            {
                info.HasBeenCreated = true;
                info.TimeLapsed = 0;
                Effect effect = Singleton<EffectPoolMgr>.Instance.Spawn(info.Attribute, m_parentGo);

                EffectCount--;

                if (effect != null)
                {
                    // Without a parent, the effect is placed at its attribute offset from the
                    // position saved in OnDestroy.
                    if (m_parentGo == null)
                    {
                        effect.SetTransform(info.Attribute, m_parentPos);
                    }
                    effect.DestroySelf = EffectDestroySelf;
                    m_effects.Add(effect);
                }
            }
            m_effectsOnceByTime[i] = info;
        }

        //间隔一段时间就创建的特效
        for (int i = 0, max = m_effectsLoopByTime.Count; i < max; i++)
        {
            EffectCreateInfo info = m_effectsLoopByTime[i];
            info.TimeLapsed += deltaTime;
            // Repeating entries fire every TimeDelay seconds, or on every call when it is 0. Each
            // spawn also lowers EffectCount, so the repeats can run the count to zero and stop all
            // further spawning.
            if (info.TimeLapsed >= info.TimeDelay)
            {
                info.TimeLapsed = 0;
                Effect effect = Singleton<EffectPoolMgr>.Instance.Spawn(info.Attribute, m_parentGo);
                EffectCount--;
                if (effect != null)
                {
                    effect.DestroySelf = EffectDestroySelf;
                    m_effects.Add(effect);
                }
            }
            m_effectsLoopByTime[i] = info;
        }
    }

    /// <summary>
    /// Called from Effect.Recycle. Once spawning has ended (Valid false) and the last tracked
    /// effect is gone, the manager disables itself.
    /// </summary>
    private void EffectDestroySelf(Effect effect)
    {
        m_effects.Remove(effect);
        if (!Valid && m_effects.Count == 0)
        {
            Enable = false; 
        }
    }

    /// <summary>
    /// 在子弹销毁的时候创建特效
    /// </summary>
    public void OnDestroy()
    {
        // Captures the bullet's position first, because unparented effects spawned here are placed
        // relative to it, as are delayed ones when Update spawns them after the bullet is gone.
        if (m_parentGo != null)
        {
            m_parentPos = m_parentGo.transform.position;
        }

        // A zero delay spawns now; other delays join the one-shot timers, as in BulletEmitter.
        for (int i = 0, max = m_effectsWhenDestroy.Count; i < max; i++)
        {
            if (m_effectsWhenDestroy[i].TimeDelay == 0)
            {
                // Spawned with no parent and placed by SetTransform at the attribute offset from
                // the saved position.
                Effect effect = Singleton<EffectPoolMgr>.Instance.Spawn(m_effectsWhenDestroy[i].Attribute, null);
                EffectCount--;
                if (effect != null)
                {
                    effect.SetTransform(m_effectsWhenDestroy[i].Attribute, m_parentPos);
                    effect.DestroySelf = EffectDestroySelf;
                    m_effects.Add(effect);
                }
            }
            else
            {
                // The queued copy keeps the attribute, so its TimeDelay is the same EnableTime,
                // counted from now; Update spawns it with m_parentGo as parent.
                EffectCreateInfo newInfo = new EffectCreateInfo();
                newInfo.TimeLapsed = 0;
                newInfo.HasBeenCreated = false;
                newInfo.Attribute = m_effectsWhenDestroy[i].Attribute;
                m_effectsOnceByTime.Add(newInfo);
            }
        }
    }

    /// <summary>
    /// 在碰撞的时候创建特效
    /// </summary>
    public void OnCollide()
    {
        // Runs at most once until Collided is cleared. The spawned effects are not added to
        // m_effects, so the destroy, hide and pause methods don't reach them.
        if (Collided) return;
        Collided = true;
        for (int i = 0, max = m_effectsWhenCollide.Count; i < max; i++)
        {
            Singleton<EffectPoolMgr>.Instance.Spawn(m_effectsWhenCollide[i].Attribute, m_parentGo);
            EffectCount--;
        }
    }

    /// <summary>
    /// 暂停播放特效
    /// </summary>
    public void PauseEffect()
    {
        // Only tracked effects are paused; on-collide spawns are not in the list.
        foreach (Effect i in m_effects)
        {
            i.Pause();
        }
    }

    /// <summary>
    /// 继续播放特效
    /// </summary>
    public void PlayEffect()
    {
        foreach (Effect i in m_effects)
        {
            i.Play();
        }
    }

    public void DestroyEffectByMgr()
    {
        // The loop ends only because Recycle calls DestroySelf, which is this manager's
        // EffectDestroySelf, and that removes index 0 each pass. Every tracked effect therefore
        // needs Attr set and that callback.
        while (m_effects.Count > 0)
        {
            m_effects[0].Recycle();
        }

        m_effects.Clear();
    }

    /// <summary>
    /// 描述特效创建的时间，当玩家在某一时刻造成伤害时触发，创建特效
    /// </summary>
    private struct EffectCreateInfo
    {
        /// <summary>
        /// 是否已经创建，只对CreateBulletType.OnceInTime有效
        /// </summary>
        public bool HasBeenCreated;

        /// <summary>
        /// 特效的属性
        /// </summary>
        public EffectAttr Attribute;

        /// <summary>
        /// 这次创建与上次之间间隔的时间,只对CreateBulletType.TimeInterval有效
        /// </summary>
        public float TimeLapsed;

        /// <summary>
        /// 创建特效需要的延迟，当为CreateBulletType.TimeInterval的时候在此期间按相同的时间间隔创建特效
        /// </summary>
        public float TimeDelay
        {
            // Read live from the attribute's EnableTime, so Attribute must be set before TimeDelay
            // is used.
            get { return Attribute.EnableTime; }
        }
    }
}

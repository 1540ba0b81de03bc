/*
 * Turns a list of bullet creation settings into Bullet instances over time and tracks the live
 * ones. The constructor sorts each setting by trigger: once after a delay, repeatedly at an
 * interval, on first collision, or on destroy. The owning BulletEffectData calls OnUpdate each
 * frame to advance the timers, while OnCollide and OnDestroy fire the event bullets. Valid stays
 * true while creations remain in the count, and Enable turns false once creation is finished and
 * no live bullet is left, which lets the group prune the emitter.
 */
using UnityEngine;
using System.Collections.Generic;

//BulletEmitter：子弹发射器，发射特效用的，里面包含此发射器包含的所有子弹信息
//Bullet：子弹类：发射出去的是子弹类
public class BulletEmitter
{
    #region create bullets by time and collide and destroy
    // 一次性创建情况
    struct BulletWithTimeInfo
    {
        /// <summary>
        /// Time since creation or since the last spawn of this entry.
        /// </summary>
        public float TimeLapsed;
        public float TimeDelay
        {
            get { return Attribute.TimeDelay; }
        }
        public bool HasBeenCreated;
        public CreateBulletInfo Attribute;
    }

    /// <summary>
    /// Entries are structs, so every update copies one out, edits the copy and writes it back;
    /// without the write-back the change is lost.
    /// </summary>
    private List<BulletWithTimeInfo> m_bulletsOnceByTime = new List<BulletWithTimeInfo>();
    private List<BulletWithTimeInfo> m_bulletsLoopByTime = new List<BulletWithTimeInfo>();
    private List<CreateBulletInfo> m_bulletsWhenDestroy = new List<CreateBulletInfo>();
    private List<CreateBulletInfo> m_bulletsWhenCollide = new List<CreateBulletInfo>();

    private List<Bullet> m_bullets = new List<Bullet>();
    /// <summary>
    /// Not reset by ResetCreateInfo, so Indexes keep growing across resets.
    /// </summary>
    private int m_bulletSerial = 0;

    private List<Bullet> m_attachedBullets = new List<Bullet>();

    private GameObject m_parentGo;
    /// <summary>
    /// Saved in OnDestroy. Once a destroyed parent compares equal to null in Unity, parentless
    /// bullets are placed from this position.
    /// </summary>
    private Vector3 m_parentPos = Vector3.zero;
    public GameObject Source;
    /// <summary>
    /// Counts fired once-by-time entries so that OnUpdate can skip that list when all of them have
    /// fired.
    /// </summary>
    private int m_onceBulletsCount = 0;
    private float m_timeLapsed = 0.0f;
    public bool Collided;
    public BulletEffectData BuleffData;
    public bool Valid = false;
    /// <summary>
    /// Remaining creations before Valid turns false. It starts at the count of all infos, whatever
    /// their trigger type.
    /// </summary>
    private int m_bulletCount = 0;
    public Skill Skill;

    public bool Enable;

    public BulletEmitter(GameObject parent, List<CreateBulletInfo> infos, BulletEffectData data, GameObject source)
    {
        if (infos != null)
        {
            int count = infos.Count;
            for (int i = 0, imax = count; i < imax; ++i)
            {
                CreateBulletInfo _info = infos[i];
                if (_info.CreateType == CreateBulletType.OnceInTime)
                {
                    BulletWithTimeInfo tmpInfo = new BulletWithTimeInfo();
                    tmpInfo.TimeLapsed = 0.0f;
                    tmpInfo.HasBeenCreated = false;
                    tmpInfo.Attribute = _info;
                    m_bulletsOnceByTime.Add(tmpInfo);
                }
                else if (_info.CreateType == CreateBulletType.TimeInterval)
                {
                    BulletWithTimeInfo tmpInfo = new BulletWithTimeInfo();
                    tmpInfo.TimeLapsed = 0.0f;
                    tmpInfo.HasBeenCreated = false;
                    tmpInfo.Attribute = _info;
                    m_bulletsLoopByTime.Add(tmpInfo);
                }
                else if (_info.CreateType == CreateBulletType.OnceCollide)
                {
                    m_bulletsWhenCollide.Add(_info);
                }
                else if (_info.CreateType == CreateBulletType.OnceDestroy)
                {
                    m_bulletsWhenDestroy.Add(_info);
                }

                m_bulletCount = infos.Count;
            }
        }
        Enable = true;
        Valid = true;
        BuleffData = data;
        m_parentGo = parent;
        Source = source;
    }
    /// <summary>
    /// The count drops before the null check, so a failed Bullet.Create still uses up a creation.
    /// Example: with 2 infos, the second call sets Valid to false.
    /// </summary>
    Bullet CreateBullet(CreateBulletInfo info)
    {
        Bullet bullet = Bullet.Create(info, m_parentGo, this);
        m_bulletCount--;
        if (m_bulletCount <= 0)
        {
            Valid = false;
        }
        if (null != bullet)
        {
            // Without a parent, the bullet takes its source and is positioned from m_parentPos.
            if (m_parentGo == null)
            {
                bullet.SetSource(Source);
                bullet.SetTransform(info, m_parentPos);
            }
            m_bullets.Add(bullet);

            int guid = 0;
            if (m_parentGo != null)
            {
                Bullet parentBullet = m_parentGo.GetComponent<Bullet>();
                if (parentBullet != null)
                {
                    guid = parentBullet.Index;
                }
            }
            // Index encodes ancestry: top-level bullets get their 1-based spawn number; otherwise
            // the parent's Index is scaled by ten plus the spawn number, e.g. 3 with a third bullet
            // becomes 33.
            m_bulletSerial++;
            if (guid == 0)
            {
                bullet.Index =  m_bulletSerial;
            }
            else
            {
                bullet.Index = guid * 10+m_bulletSerial;
            }


            if (info.IsAttachedSrc)
            {
                m_attachedBullets.Add(bullet);
            }
        }

        return bullet;
    }
    /// <summary>
    /// Rewinds timers and fired flags only; m_bulletCount and Valid are left as they are.
    /// </summary>
    public void ResetCreateInfo()
    {
        for (int i = 0, imax = m_bulletsOnceByTime.Count; i < imax; ++i)
        {
            BulletWithTimeInfo item = m_bulletsOnceByTime[i];
            item.HasBeenCreated = false;
            item.TimeLapsed = 0.0f;
            m_bulletsOnceByTime[i] = item;
        }

        for (int i = 0, imax = m_bulletsLoopByTime.Count; i < imax; ++i)
        {
            BulletWithTimeInfo item = m_bulletsLoopByTime[i];
            item.TimeLapsed = 0.0f;
            m_bulletsLoopByTime[i] = item;
        }

        m_onceBulletsCount = 0;
        m_timeLapsed = 0.0f;
    }
    /// <summary>
    /// Enable is left unchanged here, so the emitter stays in its group's list until another call
    /// disables it.
    /// </summary>
    public void RestBullet()
    {
        for (int i = 0, imax = m_bullets.Count; i < imax; ++i)
        {
            m_bullets[i].Reset();
            GameObject.Destroy(m_bullets[i].CatchedGo);
        }
        Valid = false;
        m_bullets.Clear();
        m_attachedBullets.Clear();
        ResetCreateInfo();
    }
    /// <summary>
    /// Enable turns false only when creation is finished and this was the last live bullet.
    /// Example: Valid is false and one bullet is left, so destroying it disables the emitter.
    /// </summary>
    public void DestroyBullet(Bullet bullet)
    {
        if (m_bullets.Contains(bullet))
        {
            m_bullets.Remove(bullet);
        }
        if (m_attachedBullets.Contains(bullet))
        {
            m_attachedBullets.Remove(bullet);
        }

        if (!Valid && m_bullets.Count == 0)
        {
            Enable = false;
        }
        GameObject.Destroy(bullet.CatchedGo);
    }
    /// <summary>
    /// Disables the emitter even while creations remain.
    /// </summary>
    public void DestroyAllBullets()
    {
        for (int i = 0, imax = m_bullets.Count; i < imax; ++i)
        {
            Bullet bullet = m_bullets[i];
            bullet.Terminate();
            GameObject.Destroy(bullet.CatchedGo);
        }
        m_bullets.Clear();
        m_attachedBullets.Clear();
        Enable = false;
    }
    public void StopEmitter()
    {   
        if (m_bullets.Count <= 0)
        {
            Enable = false;
        }
    }
    /// <summary>
    /// Attached bullets are Stopped rather than Terminated, and they are also removed from
    /// m_bullets so the live count drops.
    /// </summary>
    public void DestroyAttachedBullets()
    {
        for (int i = 0, imax = m_attachedBullets.Count; i < imax; ++i)
        {
            Bullet bullet = m_attachedBullets[i];
            bullet.Stop();
            m_bullets.Remove(bullet);
            GameObject.Destroy(bullet.CatchedGo);
        }
        m_attachedBullets.Clear();
        if (!Valid && m_bullets.Count == 0)
        {
            Enable = false;
            ResetCreateInfo();
        }
    }

    public void RemoveSelf()
    {
        if (!Valid  && m_bullets.Count == 0)
        {
            Enable = false;
            ResetCreateInfo();
        }
    }

    /// <summary>
    /// Loop entries fire when strictly past the delay and then restart at zero, dropping any
    /// leftover time. Example: delay 0.5 with steps of 0.2 gives 0.2, 0.4, then 0.6, so the bullet
    /// is created on the third frame.
    /// </summary>
    public void OnUpdate(float deltaTime)
    {
        int listcount = m_bulletsLoopByTime.Count;
        if (!Valid) { return;}
        for (int i = 0; i < listcount; ++i)
        {
            BulletWithTimeInfo item = m_bulletsLoopByTime[i];
            item.TimeLapsed += deltaTime;
            if (item.TimeLapsed > item.TimeDelay)
            {
                CreateBullet(item.Attribute);
                item.TimeLapsed = 0.0f;
            }
            m_bulletsLoopByTime[i] = item;
        }
        m_timeLapsed += deltaTime;
        listcount = m_bulletsOnceByTime.Count;
        // Entries appended by OnDestroy raise listcount and reopen this pass.
        if (m_onceBulletsCount < listcount)
        {
            for (int i = 0; i < listcount; ++i)
            {
                BulletWithTimeInfo item = m_bulletsOnceByTime[i];
                item.TimeLapsed += deltaTime;
                // Once-by-time entries fire at or past the delay, and only one time each.
                if (item.TimeLapsed >= item.TimeDelay && !item.HasBeenCreated)
                {
                    CreateBullet(item.Attribute);
                    item.HasBeenCreated = true;
                    item.TimeLapsed = 0.0f;
                    m_onceBulletsCount++;
                }
                m_bulletsOnceByTime[i] = item;
            }
        }
    }

    /// <summary>
    /// Only the first call creates bullets; later calls return at once.
    /// </summary>
    public void OnCollide()
    {
        if (Collided)
        {
            return;
        }
        Collided = true;
        for (int i = 0, imax = m_bulletsWhenCollide.Count; i < imax; ++i)
        {
            CreateBullet( m_bulletsWhenCollide[i]);
        }
    }

    /// <summary>
    /// Zero-delay bullets are created at once. Delayed ones are queued as once-by-time entries and
    /// only fire from OnUpdate while Valid is still true.
    /// </summary>
    public void OnDestroy()
    {
        if (m_parentGo != null)
        {
            m_parentPos = m_parentGo.transform.position;
        }
        for (int i = 0, imax = m_bulletsWhenDestroy.Count; i < imax; ++i)
        {
            if (m_bulletsWhenDestroy[i].TimeDelay == 0)
            {
                CreateBullet(m_bulletsWhenDestroy[i]);
            }
            else
            {
                BulletWithTimeInfo tmpInfo = new BulletWithTimeInfo();
                tmpInfo.TimeLapsed = 0.0f;
                tmpInfo.HasBeenCreated = false;
                tmpInfo.Attribute = m_bulletsWhenDestroy[i];
                m_bulletsOnceByTime.Add(tmpInfo);
            }
        }
    }

    /// <summary>
    /// Only bullets already created are paused or resumed.
    /// </summary>
    public void PauseBullets()
    {
        foreach (var item in m_bullets)
        {
            item.Pause();
        }
    }
    public void PlayBullets()
    {
        foreach (var item in m_bullets)
        {
            item.Play();
        }
    }

    /// <summary>
    /// Destroys the GameObjects without calling Terminate, and leaves Enable and Valid unchanged.
    /// </summary>
    public void DestroyBulletByMgr()
    {
        for (int i = 0; i < m_bullets.Count; i++)
        {
            GameObject.Destroy(m_bullets[i].CatchedGo);
        }
        m_bullets.Clear();
        m_attachedBullets.Clear();
    }
    public void BulletCollideProcess(int index)
    {
        // Only the first bullet with this Index is affected.
        Bullet bullet = m_bullets.Find(p =>
        {
            return p.Index == index;
        });

        if (bullet != null && bullet.Attribute != null)
        {
            // DestroyType is a bit mask; a collision ends only bullets that have the WhenCollide
            // flag set.
            if ((bullet.Attribute.DestroyType & (int)BulletDestroyType.WhenCollide) != 0)
            {
                bullet.DestoryProcessByCondition();
            }
        }
    }
    #endregion
}

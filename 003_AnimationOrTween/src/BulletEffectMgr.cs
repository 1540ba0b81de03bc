/*
 * Drives active bullet and effect groups each frame from a single persistent MonoBehaviour created
 * by Init. Each BulletEffectData is one group that owns bullet emitters and effect managers. New
 * groups, emitters and effect managers are staged in add lists and merged at the start of the next
 * update, so nothing is appended to a list while it is being looped. Removal is deferred: clearing
 * Enable marks an entry, and the next pass drops it. A group marks itself when both its emitter
 * and effect lists are empty.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class BulletEffectMgr:MonoBehaviour
{
    /// <summary>
    /// Set only by Init and null until then, so Init must run before any caller uses Instance.
    /// </summary>
    public static BulletEffectMgr Instance;
	/// <summary>
	/// m_data holds merged groups, m_addData holds groups waiting to be merged next Update, and
	/// m_delData is scratch space reused by RemoveData.
	/// </summary>
	private List<BulletEffectData> m_data=new List<BulletEffectData>();
    private List<BulletEffectData> m_delData = new List<BulletEffectData>();
    private List<BulletEffectData> m_addData = new List<BulletEffectData>();
    /// <summary>
    /// Repeated calls do nothing once Instance exists.
    /// </summary>
    public static void Init()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject();
            go.name = "BulletEffectMgr";
            Instance = go.AddComponent<BulletEffectMgr>();
            // Passing the component keeps its GameObject alive across scene loads.
            DontDestroyOnLoad(Instance);
        }
    }
    public void Update()
    {
        if (!CheckData()) { return;}
        SetData(Time.deltaTime);
    }

    /// <summary>
    /// Order matters: staged groups are merged first, so they tick in the same frame; disabled
    /// groups are then dropped, so they are not ticked again. A group disabled during this loop
    /// stays listed until the next frame's RemoveData.
    /// </summary>
    void SetData(float time)
    {
        if (m_addData.Count > 0)
        {
            for (int i = 0; i < m_addData.Count; i++)
            {
                m_data.Add(m_addData[i]);
            }
            m_addData.Clear();
        }
        RemoveData();
        for (int i = 0; i < m_data.Count; i++)
        {
            // Stopped groups stay in the list but are not ticked, which is how pausing works.
            if (!m_data[i].Stop)
            {
                m_data[i].Update(time);
            }
        }
    }

    /// <summary>
    /// Collects first and removes afterwards, so the index loop never runs over a list that is
    /// shrinking.
    /// </summary>
    void RemoveData()
    {
        m_delData.Clear();
        for (int i = 0; i < m_data.Count; i++)
        {
            if (!m_data[i].Enable)
            {
                m_delData.Add(m_data[i]);
            }
        }

        for (int i = 0; i < m_delData.Count; i++)
        {
            m_data.Remove(m_delData[i]);
        }
    }

    /// <summary>
    /// The group is not visible to GetDataCount, ClearDataByPid or DestroyBullet until the next
    /// Update merges it.
    /// </summary>
    public void AddData(BulletEffectData data)
    {
        m_addData.Add(data);
    }

    /// <summary>
    /// Only flags the group, and its bullets and effects are not destroyed here. The next
    /// RemoveData drops it from the list.
    /// </summary>
    public void DeleteData(BulletEffectData data)
    {
        data.Enable = false;
    }

    /// <summary>
    /// Destroys the objects of every merged group and empties m_data. Groups still in m_addData are
    /// untouched and are merged on the next Update.
    /// </summary>
    public void Clear()
    {
        foreach (var item in m_data)
        {
            foreach (var mgr in item.effectMgrList)
            {
                mgr.DestroyEffectByMgr();
            }
            foreach (var emitter in item.emitterList)
            {
                emitter.DestroyBulletByMgr();
            }
            if (item.skillEmitter != null)
                item.skillEmitter.DestroyBulletByMgr();
            if (item.skillEffectMgr != null)
                item.skillEffectMgr.DestroyEffectByMgr();
        }
        m_data.Clear();
    }

    public int GetDataCount()
    {
        return m_data.Count;
    }

    /// <summary>
    /// Find returns only the first group with this Pid, so any later matches are left running. The
    /// group's Clear disables it, so the next pass removes it.
    /// </summary>
    public void ClearDataByPid(long pid)
    {
        BulletEffectData d = m_data.Find(p =>
        {
            return p.Pid == pid;
        });
        if (d != null)
        {
            d.Clear();
        }
    }

    public void ClearDataByPid(long pid,int skillId)
    {
        BulletEffectData d = m_data.Find(p =>
        {
            return p.Pid == pid&&p.SkillId==skillId;
        });
        if (d != null)
        {
            d.Clear();
        }
    }

    /// <summary>
    /// guid selects the group by Guid, and index is a Bullet.Index. Every emitter in the group is
    /// asked, but only the one holding a bullet with that Index acts.
    /// </summary>
    public void DestroyBullet(int guid, int index)
    {
        BulletEffectData data = m_data.Find(p =>
        {
            return p.Guid == guid;
        });
        if (data != null)
        {
            for (int i = 0; i < data.emitterList.Count; i++)
            {
                data.emitterList[i].BulletCollideProcess( index);
            }
        }

    }

    public bool CheckData()
    {
        if (m_data.Count <= 0 && m_addData.Count <= 0) { return false;}
        return true;
    }
}

/// <summary>
/// One group of emitters and effect managers owned by a single Pid. skillEmitter and skillEffectMgr
/// are only destroyed by Clear and are never ticked by Update.
/// </summary>
public class BulletEffectData
{
    public enum BEDataType
    {
        Skill,
        Trap
    }
    private long m_pid;
    private BEDataType m_type;
    private int m_skillId; 
    private int m_guid;
    /// <summary>
    /// When false, BulletEffectMgr drops this group on its next pass.
    /// </summary>
    public bool Enable;
    private bool m_stop = false;
    public int Guid
    {
        get { return m_guid; }
        set { m_guid = value; }
    }
    public int SkillId
    {
        get { return m_skillId; }
        set { m_skillId = value; }
    }
    public BEDataType Type
    {
        get { return m_type; }
        set { m_type = value; }
    }
    public long Pid
    {
        get { return m_pid; }
        set { m_pid = value; }
    }
    public List<BulletEmitter> emitterList = new List<BulletEmitter>();
    public List<EffectManager> effectMgrList = new List<EffectManager>();
    /// <summary>
    /// del lists are scratch space for the Remove methods, and add lists stage entries until the
    /// next Update merges them.
    /// </summary>
    public List<BulletEmitter> delEmitterList = new List<BulletEmitter>();
    public List<EffectManager> delEffectMgrList = new List<EffectManager>();

    public List<BulletEmitter> addEmitterList = new List<BulletEmitter>();
    public List<EffectManager> addEffectMgrList = new List<EffectManager>();
    public bool Stop
    {
        get {return m_stop; }
        set { m_stop = value; }
    }
    public BulletEmitter skillEmitter;
    public EffectManager skillEffectMgr;
    /// <summary>
    /// Guid and SkillId keep their default 0 with this constructor.
    /// </summary>
    public BulletEffectData(long pid, BEDataType type)
    {
        m_pid = pid;
        m_type = type;
        Enable = true;
    }
    public BulletEffectData(long pid,int skillId,int guid)
    {
        m_pid = pid;
        m_type = BEDataType.Skill;
        m_skillId = skillId;
        m_guid = guid;
        Enable = true;
    }
    /// <summary>
    /// The add lists are not cleared, and setting Enable to false makes the manager drop the group
    /// next frame.
    /// </summary>
    public void Clear()
    {
        foreach (var mgr in effectMgrList)
        {
            mgr.DestroyEffectByMgr();
        }
        foreach (var emitter in emitterList)
        {
            emitter.DestroyBulletByMgr();
        }
        if (skillEmitter != null)
            skillEmitter.DestroyBulletByMgr();
        if (skillEffectMgr != null)
            skillEffectMgr.DestroyEffectByMgr();
        emitterList.Clear();
        effectMgrList.Clear();
        Enable = false;
    }

    /// <summary>
    /// Also sets Stop, which the manager reads to skip ticking. Only merged emitters and effects
    /// are paused or resumed; staged ones are not.
    /// </summary>
    public void SetState(bool state)
    {
        m_stop = state;
        if (m_stop)
        {
            for (int i = 0; i < effectMgrList.Count; i++)
            {
                effectMgrList[i].PauseEffect();
            }
            for (int i = 0; i < emitterList.Count; i++)
            {
                emitterList[i].PauseBullets();
            }
        }
        else
        {
            for (int i = 0; i < effectMgrList.Count; i++)
            {
                effectMgrList[i].PlayEffect();
            }
            for (int i = 0; i < emitterList.Count; i++)
            {
                emitterList[i].PlayBullets();
            }
        }
    }
    public int GetEmitterCount()
    {
        return emitterList.Count;
    }
    public int GetEffectCount()
    {
        return effectMgrList.Count;
    }
    public void AddEmitter(BulletEmitter emitter)
    {
        addEmitterList.Add(emitter);
    }
    public void AddEffectMgr(EffectManager mgr)
    {
        addEffectMgrList.Add( mgr);
    }
    /// <summary>
    /// Merges staged entries, prunes disabled ones, then ticks what remains. A deltaTime of zero or
    /// less skips all ticking but still merges and prunes.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (!CheckData()) { return; }
        if (addEmitterList.Count > 0)
        {
            for (int i = 0; i < addEmitterList.Count; i++)
            {
                emitterList.Add(addEmitterList[i]);
            }
            addEmitterList.Clear();
        }
        if (addEffectMgrList.Count > 0)
        {
            for (int i = 0; i < addEffectMgrList.Count; i++)
            {
                effectMgrList.Add(addEffectMgrList[i] );
            }
            addEffectMgrList.Clear();
        }
        RemoveEmitter();
        RemoveEffect();
        for (int i = 0; i < emitterList.Count; i++)
        {
            if (deltaTime > 0)
            {
                emitterList[i].OnUpdate(deltaTime);
            }
        }
        for (int i = 0; i < effectMgrList.Count; i++)
        {
            if (deltaTime > 0)
            {
                effectMgrList[i].Update(deltaTime);
            }
        }
    }

    void RemoveEmitter()
    {
        delEmitterList.Clear();
        for (int i = 0; i < emitterList.Count; i++)
        {
            if (!emitterList[i].Enable)
            {
                delEmitterList.Add(emitterList[i]);
            }
        }
        for (int i = 0; i < delEmitterList.Count; i++)
        {
            emitterList.Remove(delEmitterList[i] );
        }
        // This flag is never set back to true here, so a group that empties once is removed even
        // if emitters are added afterwards.
        if (emitterList.Count == 0 && effectMgrList.Count == 0)
        {
            Enable = false;
        }
    }

    void RemoveEffect()
    {
        delEffectMgrList.Clear();
        for (int i = 0; i < effectMgrList.Count; i++)
        {
            if (!effectMgrList[i].Enable)
            {
                delEffectMgrList.Add( effectMgrList[i]);
            }
        }
        for (int i = 0; i < delEffectMgrList.Count; i++)
        {
            effectMgrList.Remove( delEffectMgrList[i]);
        }
        if (emitterList.Count == 0 && effectMgrList.Count == 0)
        {
            Enable = false;
        }
    }
    /// <summary>
    /// Counts staged entries as well, so a group holding only pending additions still reaches its
    /// merge step.
    /// </summary>
    public bool CheckData()
    {
        if (emitterList.Count <= 0 && effectMgrList.Count <= 0&&addEmitterList.Count<=0&&addEffectMgrList.Count<=0) { return false;}
        return true;
    }
}

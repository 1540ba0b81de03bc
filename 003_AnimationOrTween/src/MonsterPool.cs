/*
 * Keeps a pool of enemy characters whose capacity can be raised or set to a target count,
 * destroying surplus entries or creating extra ones on demand. New entries come from the character
 * factory with the pool's current ID as the enemy identifier, so ID should be set before the pool
 * grows. Clear tears down each pooled character before the base clear runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterPool : GamePool<CharacterBase>
{
    private int id = 0;
    private bool isNew = false;
    
    public MonsterPool() : base(true) { }

    public int ID { get { return id; } set { id = value; } }
    public bool IsNew { get { return isNew; } set { isNew = value; } }

    /// <summary>
    /// Returns null when the factory yields nothing or a character already flagged as destroyed, so
    /// the caller gets no GameObject rather than a dead one.
    /// </summary>
    protected override GameObject InstantiateOne() 
    {
        CharacterBase go = CharacterFactory.CreateCharacter(CharacterType.Enemy, id);

        if (go != null && !go.IsDestroyed)
        {
            return go.gameObject;
        }

        return null;
    }

    public void ResetMax(int count)
    {
        // Raises the cap by count, e.g. max 4 with count 3 becomes 7, then adds count new entries;
        // any CreateOne result that is null is skipped, so the pool can hold fewer entries than
        // the cap.
        m_max += count;

        for (int i = 0; i < count; i++)
        {
            CharacterBase one = CreateOne();
            if (one != null)
            {
                m_pool.Add(one);
            }
        }
    }

    public void ResetCount(int count)
    {
        // Example: max 5 and count 2 give len 3, so three entries are destroyed from the front;
        // max 2 and count 5 create three new ones. Equal values change nothing.
        if (m_max > count)
        {
            int len = m_max - count;
            m_max = count;
            // Removes from the front of the pool, stopping early if it holds fewer entries than
            // the surplus.
            for (int i = 0; i < len && m_pool.size > 0; i++)
            {
                m_pool[0].OnDestruct();
                m_pool.Remove(m_pool[0]);
            }
        }
        else if (m_max < count)
        {
            int len = count - m_max;
            m_max = count;
            for (int i = 0; i < len; i++)
            {
                CharacterBase one = CreateOne();
                if (one != null)
                {
                    m_pool.Add(one);
                }
            }
        }
    }

    public override void Clear()
    {
        if (m_pool == null || m_pool.size == 0)
        {
            return;
        }

        // Each non-null character is destructed before base.Clear so pooled objects are torn down,
        // not just dropped from the list.
        for (int i = 0; i < m_pool.size; i++)
        {
            if (m_pool[i] != null)
            {
                m_pool[i].OnDestruct();
            }
        }

        base.Clear();
    }

    public int GetPoolSize()
    {
        return GetSize();
    }
}

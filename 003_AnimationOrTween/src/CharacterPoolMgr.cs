/*
 * Keeps one MonsterPool for each monster id, all parented under a single persistent
 * "CharacterPoolMgr" object. CreatePools counts how often each monster id appears in the scene
 * data, warms effect pools for up to MAX_MONSTER_COUNT of each id, then builds pools sized to the
 * smaller of that count and the cap. Spawn takes a character from the matching pool and creates a
 * one-slot pool on demand when none yields one; Recycle returns a character by its RoleID. Clear
 * empties every pool and drops them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPoolMgr : Singleton<CharacterPoolMgr>
{
    public const int MAX_MONSTER_COUNT = 7; // 同屏的怪物最大数量

    /// <summary>
    /// Parent for every pool container and for each spawned character.
    /// </summary>
    Transform PoolMgrTran;

    BetterList<MonsterPool> poolList = new BetterList<MonsterPool>();

    public CharacterPoolMgr()
        : base()
    {
        GameObject gb = new GameObject("CharacterPoolMgr");
        GameObject.DontDestroyOnLoad(gb);
        PoolMgrTran = gb.transform;
    }

    /// <summary>
    /// Does nothing here; pools are built by CreatePools.
    /// </summary>
    public void Init(SceneTableData sceneTableData)
    {
        
    }

    /// <summary>
    /// 根据怪物数量创建池
    /// </summary>
    /// <param name="monsterDict"></param>
    private void FindMonster(Dictionary<int, int>  monsterDict)
    {
        foreach (KeyValuePair<int, int> item in monsterDict)
        {
            // Caps the pool size: an id seen 10 times gets 7, an id seen 3 times gets 3.
            if(item.Value >= MAX_MONSTER_COUNT)
            {
                CreateMonsterPool(item.Key, MAX_MONSTER_COUNT);
            }
            else
            { 
                CreateMonsterPool(item.Key, item.Value); 
            }
        }
    }

    public void CreatePools(SceneTableData sceneTableData)
    {
        if (sceneTableData == null)
            return;

        Dictionary<int, int> monsterDict = new Dictionary<int, int>();
        for (int i = 0, count = sceneTableData.Monsters.Count; i < count; ++i)
        {
            // Only the first row of each id is counted. For ids [A, B, A], row 0 counts A twice
            // and stores A→2, row 1 stores B→1, and row 2 is skipped.
            if (!monsterDict.ContainsKey(sceneTableData.Monsters[i].MonsterId))
            {
                int sum = 0;
                for (int j = 0, count2 = sceneTableData.Monsters.Count; j < count2; ++j)
                {
                    if (!monsterDict.ContainsKey(sceneTableData.Monsters[i].MonsterId) && sceneTableData.Monsters[i].MonsterId == sceneTableData.Monsters[j].MonsterId)
                    {
                        sum++;
                        // One effect-pool call is made per occurrence up to the cap, so an id with
                        // 10 rows triggers 7 calls.
                        if (sum <= MAX_MONSTER_COUNT)
                        {
                            Singleton<EffectPoolMgr>.Instance.CreatePoolsByMonster(sceneTableData.Monsters[j].MonsterId);
                        }
                    }
                }
                monsterDict.Add(sceneTableData.Monsters[i].MonsterId, sum);
            }
        }

        FindMonster(monsterDict);
    }

    /// <summary>
    /// 创建怪物对象
    /// </summary>
    /// <param name="monsterId"></param>
    /// <param name="max"></param>
    private void CreateMonsterPool(int monsterId, int max)
    {
        bool isFind = false;
        for (int i = 0; i < poolList.size; i++)
        {
            if (poolList[i].ID == monsterId)
            {
                isFind = true;
                // An existing pool is resized only while its IsNew flag is set; this class only
                // ever sets it to true.
                if(poolList[i].IsNew)
                {
                    poolList[i].ResetMax(max);
                }
            }
        }
        if (!isFind)
        {
            var creatorMono = new MonsterPool();
            creatorMono.IsNew = true;
            creatorMono.ID = monsterId;
            creatorMono.Init(null, max, monsterId.ToString(), true);
            // Parents the pool's container under the manager object so it shares its lifetime
            // across scene loads.
            creatorMono.PoolContainer.parent = PoolMgrTran;
            poolList.Add(creatorMono);
        }
    }

    /// <summary>
    /// 回收怪物
    /// </summary>
    /// <param name="cha"></param>
    public void Recycle(CharacterBase cha)
    {
        if (cha == null)
        {
            return;
        }

        for (int i = 0; i < poolList.size; i++)
        {
            // Pools are matched by RoleID; a character with no matching pool is left untouched and
            // not recycled.
            if (poolList[i].ID == cha.RoleID)
            {
                cha.RecycleCharacter();
                poolList[i].Recycle(cha.gameObject);
                break;
            }
        }
    }

    public void Clear()
    {
        for (int i = 0; i < poolList.size; ++i)
        { 
            poolList[i].Clear();
        }
        // After Clear, Spawn rebuilds pools one at a time on demand.
        poolList.Clear();
    }

    public CharacterBase Spawn(int monsterId)
    {
        CharacterBase cha = null;
        for (int i = 0; i < poolList.size; i++)
        {
            if (poolList[i].ID == monsterId)
            {
                // Only the first pool with a matching id is tried; if it yields null, the fallback
                // below runs.
                cha = poolList[i].Spawn();
                if (cha != null)
                {
                    cha.CatchedTrans.parent = PoolMgrTran;
                    cha.Spawn();
                }
                break;
            }
        }

        if (cha == null)
        {
            // Creates a one-slot pool only if none exists for the id, then searches from the end,
            // where a new pool was appended. The result can still be null, and callers must handle
            // that.
            CreateMonsterPool(monsterId, 1);
            for (int i = poolList.size - 1; i >= 0; i--)
            {
                if (poolList[i].ID == monsterId)
                {
                    cha = poolList[i].Spawn();
                    break;
                }
            }
            if (cha != null)
            {
                cha.CatchedTrans.parent = PoolMgrTran;
                cha.Spawn();
            }
        }

        return cha;
    }
}

/*
 * Builds item drops from two loaded tables. A drop row picks, through its algorithm field, which
 * subdrop rows apply, and each subdrop row lists item ids with counts at the same index. GetDrop
 * is the entry point: it dispatches to one of four strategies, which look up subdrop ids and
 * flatten them into DropItem lists, merging counts by item id where counts are multiplied. Init
 * must run before any lookup, because both dictionaries are assigned only there, and ids of zero
 * or less count as empty slots.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class DropManager : Singleton<DropManager>
{
    /// <summary>
    /// Exclusive upper bound for UnityEngine.Random.Range, so rolls fall in 1..10000 and subdrop
    /// weights are read against a total of 10000.
    /// </summary>
    private const int MAX_NUM = 10001;

    private Dictionary<int, TableBaseData> m_drop;
    private Dictionary<int, TableBaseData> m_subdrop;

    public DropManager()
    {
        
    }

    public void Init()
    {
        m_drop = TableManager.GetTable((int)TableID.DropTableID).TableDatas;
        m_subdrop = TableManager.GetTable((int)TableID.SubdropTableID).TableDatas;
    }

    /// <summary>
    /// Returns null rather than throwing when the id has no row; the cast assumes each row of this
    /// table is a DropTable.
    /// </summary>
    public DropTable GetDropTableById(int id)
    {
        TableBaseData tb;
        if (m_drop.TryGetValue(id, out tb))
        {
            return (DropTable)tb;
        }

        return null;
    }

    public SubdropTable GetSubDropTableById(int id)
    {
        TableBaseData tb;
        if (m_subdrop.TryGetValue(id, out tb))
        {
            return (SubdropTable)tb;
        }

        return null;
    }

    /// <summary>
    /// 带数量的道具
    /// </summary>
    [Serializable]
    public class DropItem
    {
        public int ID;
        public int Num;

        public DropItem(int id, int num)
        {
            ID = id;
            Num = num;
        }
    }

    

    /// <summary>
    /// dropNum is read at the same index as dropItem, so it must be at least as long; duplicate ids
    /// stay as separate entries.
    /// </summary>
    public List<DropItem> GetItemsBySub(SubdropTable st)
    {
        List<DropItem> itemList = new List<DropItem>();
        for (int i = 0; i < st.dropItem.Length; i++)
        {
            if (st.dropItem[i] > 0)
            {
                itemList.Add(new DropItem(st.dropItem[i], st.dropNum[i]));
            }
        }

        return itemList;
    }

    /// <summary>
    /// Concatenates the items of the listed subdrops in list order without merging; ids with no
    /// subdrop row are skipped.
    /// </summary>
    private List<DropItem> GetItemsByListSub(List<int> subs)
    {
        List<DropItem> itemList = new List<DropItem>();
        for (int i = 0; i < subs.Count; i++)
        {
            SubdropTable st = GetSubDropTableById(subs[i]);
            if (st != null)
            {
                for (int j = 0; j < st.dropItem.Length; j++)
                {
                    if (st.dropItem[j] > 0)
                    {
                        itemList.Add(new DropItem(st.dropItem[j], st.dropNum[j]));
                    }
                }
            }
            
        }

        return itemList;
    }

    /// <summary>
    /// Sums counts per item id across all listed subdrops, each count multiplied by arg; e.g. arg 3
    /// with two rows that both give item 5 x2 yields 5 x12.
    /// </summary>
    private Dictionary<int, DropItem> GetItemsByListSubNum(List<int> subs, int arg)
    {
        Dictionary<int, DropItem> itemList = new Dictionary<int, DropItem>();
        for (int i = 0; i < subs.Count; i++)
        {
            SubdropTable st = GetSubDropTableById(subs[i]);
            if (st != null)
            {
                for (int j = 0; j < st.dropItem.Length; j++)
                {
                    int id = st.dropItem[j];
                    int num = st.dropNum[j];
                    if (id > 0)
                    {
                        DropItem ditem;
                        if (itemList.TryGetValue(id, out ditem))
                        {
                            ditem.Num += num * arg;
                        }
                        else
                        {
                            itemList.Add(id, new DropItem(id, num * arg));
                        }
                    }
                }
            }

        }

        return itemList;
    }

    /// <summary>
    /// Adds itemB's counts onto matching itemA entries in place and appends the rest. Matched keys
    /// are removed from itemB, so only the first itemA entry with an id gets the sum; e.g.
    /// A=[(5,2)], B={5:(5,3),7:(7,1)} gives [(5,5),(7,1)].
    /// </summary>
    private List<DropItem> MergeDropItem(List<DropItem> itemA, Dictionary<int, DropItem> itemB)
    {
        for (int i = 0; i < itemA.Count; i++)
        {
            DropItem ditem = itemA[i];
            DropItem ditemP;

            if (itemB.TryGetValue(ditem.ID, out ditemP))
            {
                ditem.Num += ditemP.Num;
                itemB.Remove(ditem.ID);
            }
        }

        foreach (DropItem ditem in itemB.Values)
        {
            itemA.Add(ditem);
        }

        return itemA;
    }

    /// <summary>
    /// An unknown id yields an empty list, but the strategies reached through the DropTable
    /// overload can return null.
    /// </summary>
    public List<DropItem> GetDrop(int id)
    {
        DropTable dt = GetDropTableById(id);
        if (dt != null)
        {
            return GetDrop(dt);
        }

        return new List<DropItem>();
    }

    public List<DropItem> GetDrop(DropTable dt)
    {
        switch (dt.algorithm)
        {
            case 1:
                return GetRandomOne(dt);
            case 2:
                return GetRandomMore(dt);
            case 3:
                return GetRandomNum(dt);
            case 4:
                return GetFixedNum(dt);
            default:
                return new List<DropManager.DropItem>();
        }
    }

    public List<DropItem> GetRandomOne(DropTable dt)
    {
        int subID = 0;
        // Cumulative weight walk: with weights 3000, 5000, 2000 and a roll of 6500 the running
        // sums are 3000 then 8000, so the second subdrop is chosen; if the weights never reach the
        // roll, the result is null.
        int random = UnityEngine.Random.Range(1, MAX_NUM);
        int weight = 0;
        for (int i = 0; i < dt.subDrop.Length; i++)
        {
            if (dt.subDrop[i] > 0)
            {
                weight += dt.weight[i];
                if (random <= weight)
                {
                    subID = dt.subDrop[i];
                    break;
                }
            }
        }

        if (subID > 0)
        {
            SubdropTable st = GetSubDropTableById(subID);
            if (st != null)
            {
                return GetItemsBySub(st);
            }
        }

        return null;
    }

    public List<DropItem> GetRandomMore(DropTable dt)
    {
        List<int> subIds = new List<int>();
        // Every positive subdrop is collected until the running weight reaches the roll; with the
        // weights above and a roll of 6500, the first two subdrops both drop.
        int random = UnityEngine.Random.Range(1, MAX_NUM);
        int weight = 0;
        for (int i = 0; i < dt.subDrop.Length; i++)
        {
            if (dt.subDrop[i] > 0)
            {
                weight += dt.weight[i];
                subIds.Add(dt.subDrop[i]);
                if (weight >= random)
                {
                    break;
                }
            }
        }

        if (subIds.Count > 0)
        {
            return GetItemsByListSub(subIds);
        }

        return null;
    }

    public List<DropItem> GetRandomNum(DropTable dt)
    {
        SubdropTable mst = GetSubDropTableById(dt.mustDrop);
        List<DropItem> mustItems = null;

        if (mst != null)
        {
            mustItems = GetItemsBySub(mst);
        }

        Dictionary<int, DropItem> randomItems = null;

        List<int> subIds = new List<int>();

        // One multiplier in 1..argument is rolled per call and applied to all random subdrops
        // alike.
        int rand = UnityEngine.Random.Range(1, dt.argument + 1);

        for (int i = 0; i < dt.subDrop.Length; i++)
        {
            if (dt.subDrop[i] > 0)
            {
                subIds.Add(dt.subDrop[i]);
            }
        }

        if (subIds.Count > 0)
        {
            randomItems = GetItemsByListSubNum(subIds,rand);
        }

        // With no positive subdrop ids the must-drop list, possibly null, is returned as is;
        // otherwise a null list is replaced so the merge has a list to extend.
        if (randomItems == null)
        {
            return mustItems;
        }
        else
        {
            if (mustItems == null)
            {
                mustItems = new List<DropItem>();
            }
        }

        return MergeDropItem(mustItems, randomItems);
    }    

    public List<DropItem> GetFixedNum(DropTable dt)
    {
        List<int> subIds = new List<int>();
        for (int i = 0; i < dt.subDrop.Length; i++)
        {
            if (dt.subDrop[i] > 0)
            {
                subIds.Add(dt.subDrop[i]);
            }
        }

        if (subIds.Count > 0)
        {
            return GetItemsByListSub(subIds);
        }

        return null;
    }

}

/*
 * Holds an empty base type for every row class and an int-keyed dictionary wrapper that stores
 * rows under that base type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class TableBaseData
{
}


public class TableDataDict  
{
    public Dictionary<int, TableBaseData> TableDatas = new Dictionary<int, TableBaseData>();

    /// <summary>
    /// A duplicate key keeps the first row, logs an error and returns false instead of throwing.
    /// </summary>
    public bool Add(int key, TableBaseData value)
    {
        if (!TableDatas.ContainsKey(key))
        {
            TableDatas.Add(key, value);

            return true;
        }
        else
        {
            Debug.LogError("Exception Have the Same Id :" + key);

            return false;
        }
    }

    public void Remove(int key)
    {
        TableDatas.Remove(key);
    }

    /// <summary>
    /// Returns null when the key is absent.
    /// </summary>
    public TableBaseData GetValue(int key)
    {
        TableBaseData value = null;
        TableDatas.TryGetValue(key, out value);

        return value;
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the rows of every table that TableAllLoad registers. A table named X is the asset XDataFile
/// whose list field XList holds the rows, and a row is keyed by its first field.
/// </summary>
public static class TableManager
{
    private static Dictionary<int, TableDataDict> m_tables = new Dictionary<int, TableDataDict>();

    public static void Init()
    {
        m_tables.Clear();
        foreach (int tableId in Enum.GetValues(typeof(TableID)))
        {
            PrefabInfo info;
            if (!ResourceMgr.GetResourceInfo(tableId, out info))
            {
                continue;
            }
            TableDataDict dict = new TableDataDict();
            m_tables.Add(tableId, dict);

            UnityEngine.Object asset = ResourceMgr.LoadAsset(tableId, typeof(TableDataFile), false);
            FieldInfo listField = asset == null ? null : asset.GetType().GetField(info.Name + "List");
            IList rows = listField == null ? null : listField.GetValue(asset) as IList;
            if (rows == null)
            {
                Debug.LogError("Table asset not found: " + info.Name);
                continue;
            }
            foreach (TableBaseData row in rows)
            {
                dict.Add(Convert.ToInt32(row.GetType().GetFields()[0].GetValue(row)), row);
            }
        }
    }

    /// <summary>
    /// The row, or null when the table or the row is missing.
    /// </summary>
    public static TableBaseData GetTableData(int tableId, long rowId)
    {
        TableDataDict dict = GetTable(tableId);
        return dict == null ? null : dict.GetValue((int)rowId);
    }

    public static TableDataDict GetTable(int tableId)
    {
        TableDataDict dict;
        m_tables.TryGetValue(tableId, out dict);
        return dict;
    }
}

/*
 * Row of the sub-drop sheet: a group ID with item and count arrays, each created with four slots.
 * The struct names the sheet, key column and drop workbook, and the data file lists the rows.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SubdropTable : TableBaseData
{
    public int    id; // 子掉落组ID
    public int[]  dropItem = new int[4]; // 掉落物品
    public int[]  dropNum = new int[4]; // 掉落物品数量
}

public struct SubdropTableStruct
{
    public static string SheetName = "子掉落表";
    public static string KeyWords = "子掉落组ID";
    public static string DataTablePath = "/Table/掉落表.xls";
}

public class SubdropTableDataFile : TableDataFile
{
    public List<SubdropTable> SubdropTableList = new List<SubdropTable>();
}

/*
 * Describes one row of the equipment enhancement cost sheet, which is stored in the same workbook
 * as the base equipment sheet. Each row has three int fields, and the rows are held in a list
 * container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EquippowerupTable : TableBaseData
{
    public int level;
    public int type;
    public int num;
}

public struct EquippowerupTableStruct
{
    public static string SheetName = "装备强化消耗表"; //数据表名称
    public static string KeyWords = "装备强化等级";//导出key标识
    public static string DataTablePath = "/Table/装备表.xls";//数据表路径 
}

public class EquippowerupTableDataFile : TableDataFile {

    public List<EquippowerupTable> EquippowerupTableList = new List<EquippowerupTable>();
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one row of the weapon upgrade cost sheet, keyed by the level reached. It gives the
/// currency type and the amount needed for that level.
/// </summary>
[Serializable]
public class WeaponpowerupTable : TableBaseData
{
    public int level;
    public int type;
    public int num;
}

public struct WeaponpowerupTableStruct
{
    public static string SheetName = "武器强化消耗表"; //数据表名称
    public static string KeyWords = "武器强化等级";//导出key标识
    public static string DataTablePath = "/Table/装备表.xls";//数据表路径 
}

public class WeaponpowerupTableDataFile : TableDataFile {

    public List<WeaponpowerupTable> WeaponpowerupTableList = new List<WeaponpowerupTable>();
}

/*
 * Row of the skill upgrade cost sheet: a level, a resource type and an amount. It shares the skill
 * workbook path, so only the sheet name tells these sheets apart.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SkillupTable : TableBaseData
{
    public int    SkillLevel; // 技能等级
    public int    MoneyType; // 资源类型
    public int    Moneys; // 消耗数量
}

public struct SkillupTableStruct
{
    public static string SheetName = "技能升级消耗表";
    public static string KeyWords = "技能等级";
    public static string DataTablePath = "/Table/技能表.xls";
}

public class SkillupTableDataFile : TableDataFile
{
    public List<SkillupTable> SkillupTableList = new List<SkillupTable>();
}

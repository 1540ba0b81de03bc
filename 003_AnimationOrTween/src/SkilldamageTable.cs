/*
 * Row of the damage values sheet: a damage ID, an attack coefficient and a flat extra damage, each
 * with a per-level correction. The struct names the sheet, key column and workbook, and the data
 * file lists the rows.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SkilldamageTable : TableBaseData
{
    public int    skillDamageID; // 伤害编号
    public float  attackAddPct; // 技能攻击系数
    public float  attackAddPctUpPerLv; // 技能攻击系数升级修正
    public float  skillBasedDamage; // 技能额外伤害
    public float  skillBasedDamageUpPerLv; // 技能额外伤害修正
}

public struct SkilldamageTableStruct
{
    public static string SheetName = "数值表";
    public static string KeyWords = "技能伤害ID";
    public static string DataTablePath = "/Table/技能表.xls";
}

public class SkilldamageTableDataFile : TableDataFile
{
    public List<SkilldamageTable> SkilldamageTableList = new List<SkilldamageTable>();
}

/*
 * Describes one row of the base equipment sheet. It holds identity and display fields, then a base
 * value and an added value for each of seven stats. A static locator struct and a list container
 * for rows go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EquipTable : TableBaseData
{
	public int id;
	public int part;
    public string name;
    public string description;
    public int profession;
    public string icon;
    public int modelresource;
    public int color;
    public int maxlevel;
    public int nextID;
	/// <summary>
	/// The base and add fields come in matching pairs, one pair per stat, in the same order in both
	/// groups.
	/// </summary>
	public int baseAtt;                   //基础攻击
	public int baseDef;                   //基础防御
	public int baseHp;                    //基础生命值
	public int baseCrit;                  //基础暴击
	public int baseCritDef;               //基础抗暴
	public int baseHitRecover;            //基础破招恢复
	public int baseHitRecoverDef;         //基础破招恢复抗性
	public int addAtt;                    //增加攻击
	public int addDef;                    //增加防御
    public int addHp;                     //增加生命值
	public int addCrit;                   //增加暴击
	public int addCritDef;                //增加抗暴
	public int addHitRecover;             //增加破招恢复
	public int addHitRecoverDef;          //增加破招恢复抗性
}

public struct EquipTableStruct
{
    public static string SheetName = "装备基础表"; //数据表名称
    public static string KeyWords = "装备标识";//导出key标识
    public static string DataTablePath = "/Table/装备表.xls";//数据表路径 
}

public class EquipTableDataFile : TableDataFile {

    public List<EquipTable> EquipTableList = new List<EquipTable>();
}

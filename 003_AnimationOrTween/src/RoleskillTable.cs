/*
 * Describes one row of the character skill sheet, keyed by job. A row holds five skill IDs in an
 * array and a sixth as its own field. It also holds outfit and weapon swaps around transformation,
 * sound IDs and two upgrade prices, with a static locator struct and a list container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RoleskillTable : TableBaseData
{
    public int id;                                                       //ID
    /// <summary>
    /// Skills 1 to 5 sit at array indices 0 to 4, while skill 6 is a separate field, so code that
    /// reads all six has to handle both.
    /// </summary>
    public int[] roleSkillID = new int[5];                               //角色技能1-5
    public int roleSkillID6;                                                //角色技能6
    public int beforeReplaceWeaponID;                                       //变身前换装武器资源
    public int beforeReplaceSuitID;                                         //变身前换装时装资源
    public int afterReplaceSuitID;                                          //变身后换装时装资源
    public string normalAtkIconID;                                          //英雄技能图显示的平A图标
    public int deathSoundID;                                                //角色死亡音效ID
    public int walkSoundID;                                                 //角色跑步音效ID
    /// <summary>
    /// These are two price pairs: one for a single skill upgrade and one for the one-key upgrade.
    /// </summary>
    public int buyCurrencyType;                                             //升级技能购买所用货币类型
    public int buyCurrencyNum;                                              //升级技能购买所用货币数量
    public int oneKeyLvlUpCurrencyType;                                     //一键升级技能购买所用货币类型
    public int oneKeyLvlUpCurrencyNum;                                      //一键升级技能购买所用货币数量
}

public struct RoleskillTableStruct
{
    public static string SheetName = "角色技能表"; //数据表名称
    public static string KeyWords = "角色职业";//导出key标识
    public static string DataTablePath = "/Table/角色技能表.xls";//数据表路径 
}

public class RoleskillTableDataFile : TableDataFile {

    public List<RoleskillTable> RoleskillTableList = new List<RoleskillTable>();
}

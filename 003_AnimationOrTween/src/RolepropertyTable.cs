/*
 * Describes one row of the character attribute sheet. Each row gives a character's job and level,
 * its combat and resource stats, and the currency cost of levelling up. The static locator struct
 * and the list container for rows go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RolepropertyTable : TableBaseData
{
    public int id;                                                      //ID
    public string name;                                                 //角色名称
    public int job;                                                     //职业
    public int lv;                                                      //等级
    /// <summary>
    /// All stats are plain ints with no bounds set here, and each one starts at zero when a row is
    /// created.
    /// </summary>
    public int atk;                                                     //物理攻击
    public int def;                                                     //物理防御
    public int hp;                                                      //生命值
    public int hpRec;                                                   //生命恢复
    public int atkSp;                                                   //攻击速度 
    public int sp;                                                      //怒气上限
    /// <summary>
    /// Because critTimes is an int, it cannot hold a fractional multiplier directly; any scaling
    /// happens outside this class.
    /// </summary>
    public int critTimes;                                               //暴击倍数
    public int crit;                                                    //暴击
    public int critDef;                                                 //反爆击
    public int hitRec;                                                  //破招恢复
    public int hitDef;                                                  //破招抗性
    public int mp;                                                      //维修度
    public int mpRec;                                                   //维修开关
    public int ap;                                                      //ap上限
    public int apRec;                                                   //ap回复
    public int defaultSuit;                                             //默认时装
    /// <summary>
    /// The level-up cost is a currency type plus an amount, the same pair shape used by the shop
    /// tables.
    /// </summary>
    public int lvlUpCostType;                                           //升级所用货币类型
    public int lvlUpCostNum;                                            //升级所用货币数量
}

public struct RolepropertyTableStruct
{
    public static string SheetName = "角色属性表"; //数据表名称
    public static string KeyWords = "ID";//导出key标识
    public static string DataTablePath = "/Table/角色属性表.xls";//数据表路径 
}

public class RolepropertyTableDataFile : TableDataFile {

    public List<RolepropertyTable> RolepropertyTableList = new List<RolepropertyTable>();
}

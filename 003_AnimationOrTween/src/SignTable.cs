/*
 * Describes one row of the sign-in sheet: six reward reference fields, one per day, an outfit
 * field and a required job ID. The static locator struct and list container go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SignTable : TableBaseData
{
    public int id;                                                      //条件ID
    /// <summary>
    /// The days are six separate fields rather than an array, so a seventh day needs a new field.
    /// </summary>
    public int FirstDay;                                              //第一天签到物品数据信息ID
    public int SecondDay;                                             //第二天签到物品数据信息ID
    public int ThirdDay;                                              //第三天签到物品数据信息ID
    public int ForuthDay;                                           //第四天签到物品数据信息ID
    public int FivthDay;                                              //第五天签到物品数据信息ID
    public int SixthDay;                                             //第六天签到物品数据信息ID
    public int characterFashion;                                        //角色的所有时装
    public int NeedJobID;                                               //签到开启需要的职业ID
}

public struct SignTableStruct
{
    public static string SheetName = "签到表"; //数据表名称
    public static string KeyWords = "vip条件";//导出key标识
    public static string DataTablePath = "/Table/签到表.xls";//数据表路径 
}

public class SignTableDataFile : TableDataFile {

    public List<SignTable> SignTableList = new List<SignTable>();
}

/*
 * Describes one row of the shop character sheet: a slot position, a price as currency type and
 * amount, and the character with the outfit and weapon shown on its model. A static locator struct
 * and a list container hold the sheet location and the rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShopcharacterTable : TableBaseData
{
    public int PlaceID;                                                 //位置ID
    public int BuyCurrencyType;                                         //购买角色所用货币
    public int BuyCurrencyNum;                                          //购买角色数量
    public int CharacterID;                                             //角色ID
    public int showSuitID;                                             //角色模型时装ID
    public int showWeaponID;                                            //角色模型武器ID
}

public struct ShopcharacterTableStruct
{
    public static string SheetName = "商城角色表"; //数据表名称
    public static string KeyWords = "位置";//导出key标识
    public static string DataTablePath = "/Table/商城表.xls";//数据表路径 
}

public class ShopcharacterTableDataFile : TableDataFile {

    public List<ShopcharacterTable> ShopcharacterTableList = new List<ShopcharacterTable>();
}

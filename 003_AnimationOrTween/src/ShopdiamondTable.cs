/*
 * Describes one row of the shop diamond sheet. Its six fields match the gold sheet field for
 * field: a slot, the currency granted and its amount, a feedback number, and the purchase price.
 * The static locator struct and list container follow the usual pattern.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShopdiamondTable : TableBaseData
{
    public int PlaceID;                                                 //位置ID
    public int CurrencyType;                                            //获取货币类型
    public int CurrencyNum;                                             //获取货币数量
    public int FeedbackNum;                                             //是否有优惠
    public int BuyCurrencyType;                                         //购买货币类型
    public int BuyCurrencyNum;                                          //购买货币数量
}

public struct ShopdiamondTableStruct
{
    public static string SheetName = "商城钻石表"; //数据表名称
    public static string KeyWords = "位置";//导出key标识
    public static string DataTablePath = "/Table/商城表.xls";//数据表路径 
}

public class ShopdiamondTableDataFile : TableDataFile {

    public List<ShopdiamondTable> ShopdiamondTableList = new List<ShopdiamondTable>();
}

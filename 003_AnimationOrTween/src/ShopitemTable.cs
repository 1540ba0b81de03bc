/*
 * Describes one row of the shop item sheet: a slot holding an item and a quantity, its price,
 * display and priority settings, and a shop icon ID. The static locator struct and list container
 * used throughout go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShopitemTable : TableBaseData
{
    public int PlaceID;                                                 //位置ID
    public int ItemID;                                                  //道具ID
    public int ItemNum;                                                 //道具数量
    public int BuyCurrencyType;                                         //购买货币类型
    public int BuyCurrencyNum;                                          //购买货币数量
    /// <summary>
    /// IsDisposable, BuyPriority and IsDiscount are ints, so the yes-or-no settings are stored as
    /// numbers.
    /// </summary>
    public int IsDisposable;                                            //道具平常是否显示
    public int BuyPriority;                                             //购买道具优先级
    public int IsDiscount;                                              //是否折扣商品
    /// <summary>
    /// ShowIconID is a string, unlike the int IDs above it.
    /// </summary>
    public string ShowIconID;                                          //商城显示Icon
}

public struct ShopitemTableStruct
{
    public static string SheetName = "商城道具表"; //数据表名称
    public static string KeyWords = "位置";//导出key标识
    public static string DataTablePath = "/Table/商城表.xls";//数据表路径 
}

public class ShopitemTableDataFile : TableDataFile {

    public List<ShopitemTable> ShopitemTableList = new List<ShopitemTable>();
}

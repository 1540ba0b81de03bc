/*
 * Describes one row of the shop outfit sheet, with a static locator struct and a list container.
 * Each row offers one outfit for one job at one slot, both to buy and to rent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShopfashionTable : TableBaseData
{
    public int ID;                                                      //ID
    public int SuitID;                                                 //时装ID
    public int JobID;                                                  //对应职业ID
    public int PlaceID;                                                  //位置ID
    public int BuyCurrencyType;                                         //购买货币类型
    public int BuyCurrencyNum;                                          //购买货币数量
    /// <summary>
    /// Renting has its own price pair and a day count, separate from the purchase price above.
    /// </summary>
    public int RentDays;                                                //租赁天数
    public int RentCurrencyType;                                        //租赁货币类型
    public int RentCurrencyNum;                                         //租赁货币数量
}

public struct ShopfashionTableStruct
{
    public static string SheetName = "商城时装表"; //数据表名称
    public static string KeyWords = "ID";//导出key标识
    public static string DataTablePath = "/Table/商城表.xls";//数据表路径 
}

public class ShopfashionTableDataFile : TableDataFile {

    public List<ShopfashionTable> ShopfashionTableList = new List<ShopfashionTable>();
}

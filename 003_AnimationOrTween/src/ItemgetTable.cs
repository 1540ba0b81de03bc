using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one row of the item acquisition sheet. It gives how many of an item a purchase yields,
/// any bonus count, and the price in a given currency.
/// </summary>
[Serializable]
public class ItemgetTable : TableBaseData
{
    public int itemID;                                                  //道具ID
    public int itemNum;                                                 //道具个数
    public int itemPresentNum;                                          //赠送道具个数
    public int currencyType;                                            //货币类型
    public int currencyNum;                                             //货币价格
}

public struct ItemgetTableStruct
{
    public static string SheetName = "道具获取表"; //数据表名称
    public static string KeyWords = "道具id";//导出key标识
    public static string DataTablePath = "/Table/道具获取表.xls";//数据表路径 
}

public class ItemgetTableDataFile : TableDataFile {

    public List<ItemgetTable> ItemgetTableList = new List<ItemgetTable>();
}

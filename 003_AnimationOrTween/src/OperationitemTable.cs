/*
 * Describes one row of the operations item privilege sheet: an ID, an item type and name, and the
 * item ID it refers to. The usual static locator struct and list container go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class OperationitemTable : TableBaseData
{
    public int ID;                                                  //ID
    public int itemType;                                            //道具类型
    public string itemName;                                         //道具名称
    public int itemID;                                              //设计表道具ID

}

public struct OperationitemTableStruct
{
    public static string SheetName = "运营用道具特权表"; //数据表名称
    public static string KeyWords = "ID";//导出key标识
    public static string DataTablePath = "/Table/运营用道具特权表.xls";//数据表路径 
}

public class OperationitemTableDataFile : TableDataFile {

    public List<OperationitemTable> OperationitemTableList = new List<OperationitemTable>();
}

/*
 * Describes one row of the main drop sheet, with a static locator struct and a list container for
 * rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DropTable : TableBaseData
{
    public int id;
    public int algorithm;   //掉落算法:1有序掉落2随机掉落
    public int argument;
    public int mustDrop;

    /// <summary>
    /// Both arrays are created with four zeros, so they have the same length.
    /// </summary>
    public int[] subDrop = new int[4];
    public int[] weight = new int[4];
}

public struct DropTableStruct
{
    public static string SheetName = "主掉落表"; //数据表名称
    public static string KeyWords = "主掉落组id";//导出key标识
    public static string DataTablePath = "/Table/掉落表.xls";//数据表路径 
}

public class DropTableDataFile : TableDataFile
{

    public List<DropTable> DropTableList = new List<DropTable>();
}

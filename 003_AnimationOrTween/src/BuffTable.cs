/*
 * Describes one row of the buff sheet as a serializable class of public fields. A struct of static
 * strings names the sheet, its key column and its workbook path. A data-file class holds the rows
 * as a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BuffTable : TableBaseData
{
    public int buffID;                                                 
    public int targetType;                                             
    public int buffDisperseType;                                         
    public int buffType;
    public int buffLvl;
    public int isChangeRemove;
    public int isRestoreRemove;
    public int duration;
    public int effectInterval;
    public int headBuffResource;                                         
    public int footBuffResource;
    public int bodyBuffResource;
    public string restrainBuffType;
    /// <summary>
    /// Created with five slots, so a new row holds five zeros until values are assigned.
    /// </summary>
    public int[] buffEffect = new int[5];
}

public struct BuffTableStruct
{
    public static string SheetName = "buff表"; //数据表名称
    public static string KeyWords = "buff编号";//导出key标识
    public static string DataTablePath = "/Table/技能表.xls";//数据表路径 
}

public class BuffTableDataFile : TableDataFile {

    public List<BuffTable> BuffTableList = new List<BuffTable>();
}

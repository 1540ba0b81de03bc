/*
 * Describes one row of the effect coordinate sheet: an effect ID followed by position, rotation
 * and scale as nine separate floats. The static sheet locator and a list container for loaded rows
 * go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EffectconfigTable : TableBaseData
{
    public int effectID;                                                 
    public float xPosition;                                             
    public float yPosition;                                         
    public float zPosition;                                             
    public float xRotation;                                         
    public float yRotation;                                         
    public float zRotation;
    public float xScale;
    public float yScale;
    public float zScale;
}

public struct EffectconfigTableStruct
{
    /// <summary>
    /// The sheet name is the same string as the workbook file name in the path.
    /// </summary>
    public static string SheetName = "特效坐标配置"; //数据表名称
    public static string KeyWords = "特效ID";//导出key标识
    public static string DataTablePath = "/Table/特效坐标配置.xls";//数据表路径 
}

public class EffectconfigTableDataFile : TableDataFile
{

    public List<EffectconfigTable> EffectconfigTableList = new List<EffectconfigTable>();
}

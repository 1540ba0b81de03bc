/*
 * Describes one row of the effect sheet, with a static locator struct and a list container for
 * rows. Its workbook path is the same one used by the buff, bullet and transformation-skill
 * sheets, so only the sheet name tells these apart.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BuffereffectTable : TableBaseData
{
    public int effectID;                                                 
    public int effectType;                                             
    public int effectSubType;                                         
    public int baseValueAddType;
    public int baseValueAddParam;
    public int baseValueAddPerLvl;
}

public struct BuffereffectTableStruct
{
    public static string SheetName = "效果表"; //数据表名称
    public static string KeyWords = "效果编号";//导出key标识
	public static string DataTablePath = "/Table/技能表.xls";//数据表路径 
}

public class BuffereffectTableDataFile : TableDataFile {

	public List<BuffereffectTable> BuffereffectTableList = new List<BuffereffectTable>();
}

/*
 * Describes one row of the chapter sheet, stored in the same workbook as the level sheet. Each row
 * has an ID, a name and three special reward fields, with a static locator struct and a list
 * container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SectionTable : TableBaseData
{
    public int id;                                                      //章节id
    public string name;                                                 //章节名称
    public int award12;                                                 //特殊奖励1-2
    public int award24;                                                 //特殊奖励2-4
    public int award36;                                                 //特殊奖励3-6
}

public struct SectionTableStruct
{
    public static string SheetName = "普通章节表"; //数据表名称
    public static string KeyWords = "章节id";//导出key标识
    public static string DataTablePath = "/Table/关卡表.xls";//数据表路径 
}

public class SectionTableDataFile : TableDataFile {

    public List<SectionTable> SectionTableList = new List<SectionTable>();
}

/*
 * Describes one row of the bullet sheet, with a static locator struct and a list container. Each
 * row also carries id and rate pairs held in a nested serializable class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BulletTable : TableBaseData
{
    public int BulletID;                                                
    public int bulletDamageID;
    public int movingType;                                            
    public int targetType;
    public int isDirectBullet;
    /// <summary>
    /// The four slots start as null references; an entry exists only once a BuffOnTarget object is
    /// assigned to it.
    /// </summary>
    public BuffOnTarget[] buffOnTarget = new BuffOnTarget[4];
    public int[] bulletByBulletNo = new int[4];

    [Serializable]
    public class BuffOnTarget
    {
        public int id;
        public int rate;
    }
}

public struct BulletTableStruct
{
    public static string SheetName = "子弹表"; //数据表名称
    public static string KeyWords = "子弹编号";//导出key标识
	public static string DataTablePath = "/Table/技能表.xls";//数据表路径 
}

public class BulletTableDataFile : TableDataFile {

	public List<BulletTable> BulletTableList = new List<BulletTable>();
}

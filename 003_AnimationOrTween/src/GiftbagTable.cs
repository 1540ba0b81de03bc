/*
 * Describes one row of the gift bag sheet, with a static locator struct and a list container. A
 * row holds display flags, a price given as currency type and amount, a drop group, and character
 * and outfit references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GiftbagTable : TableBaseData
{
	public int id;                                                      //同征召中的卡池ID
	public int showAttack;                                              //卡池是否对攻防属性值展示
	public int showDefend;                                              //卡池是否对生命属性值展示
	public int showHp;                                                  //卡池是否对生命值属性值展示
	/// <summary>
	/// The price is split into a currency type and an amount, the same pair shape used by the shop
	/// tables.
	/// </summary>
	public int BuyCurrencyType;
	public int BuyCurrencyNum;
    public int DropGroupID;                                             //掉落组ID
    public int characterID;                                             //角色ID
    public int characterQuality;                                        //角色资质
    /// <summary>
    /// Five outfit ID slots, created filled with zeros.
    /// </summary>
    public int[] suitIDNo = new int[5];                                 //时装ID
    public int suitQuality;                                             //时装资质
}

public struct GiftbagTableStruct
{
    public static string SheetName = "礼包表"; //数据表名称
    public static string KeyWords = "id";//导出key标识
    public static string DataTablePath = "/Table/礼包表.xls";//数据表路径 
}

public class GiftbagTableDataFile : TableDataFile {

    public List<GiftbagTable> GiftbagTableList = new List<GiftbagTable>();
}

/*
 * Describes one row of the VIP gift sheet per VIP level. A row holds a drop group, a rental
 * outfit, five privilege icons, five text icons and a purchase price. It also holds three icon and
 * text pairs for the purchase screen, with a static locator struct and a list container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShopvipTable : TableBaseData
{
    public int VipLevelID;                                              //VIP等级ID
    public int DropGroupID;                                             //掉落组ID
    public int SuitID;                                                  //时装ID
    public int SuitRentDays;                                            //时装租赁天数
    /// <summary>
    /// Icons are kept as numbered flat fields rather than arrays, so changing how many there are
    /// means adding or removing fields.
    /// </summary>
    public string PrivilegeIcon1;                                      //特权图标1
    public string PrivilegeIcon2;                                      //特权图标2
    public string PrivilegeIcon3;                                      //特权图标3
    public string PrivilegeIcon4;                                      //特权图标4
    public string PrivilegeIcon5;                                      //特权图标5
    public string PrivilegeTextIcon1;                                  //特权文字图标1
    public string PrivilegeTextIcon2;                                  //特权文字图标2
    public string PrivilegeTextIcon3;                                  //特权文字图标3
    public string PrivilegeTextIcon4;                                  //特权文字图标4
    public string PrivilegeTextIcon5;                                  //特权文字图标5
    public int BuyCurrencyType;                                         //购买特权所用货币
    public int BuyCurrencyNum;                                          //购买特权所用数量
    /// <summary>
    /// The purchase screen has its own three icons and three texts, separate from the five
    /// privilege icons above.
    /// </summary>
    public string BuyPrivilegeIcon1;                                   //购买界面特权图标1
    public string BuyPrivilegeIcon2;                                   //购买界面特权图标2
    public string BuyPrivilegeIcon3;                                   //购买界面特权图标3
    public string BuyPrivilegeText1;                                  //购买界面特权文本1
    public string BuyPrivilegeText2;                                  //购买界面特权文本2
    public string BuyPrivilegeText3;                                  //购买界面特权文本3
}

public struct ShopvipTableStruct
{
    public static string SheetName = "商城VIP礼包表"; //数据表名称
    public static string KeyWords = "vip等级";//导出key标识
    public static string DataTablePath = "/Table/商城表.xls";//数据表路径 
}

public class ShopvipTableDataFile : TableDataFile {

    public List<ShopvipTable> ShopvipTableList = new List<ShopvipTable>();
}

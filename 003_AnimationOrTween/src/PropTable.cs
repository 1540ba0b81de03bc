/*
 * Describes one row of the item sheet, with a static locator struct and a list container.
 * StrengthUsePanel gets one row by item ID through TableManager and reads its detail field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PropTable : TableBaseData
{
    public int id;                                                      //道具ID
    public string name;                                                 //道具名称
    public int color;                                                   //道具颜色
    public int maxnum;                                                  //可叠加数量
    /// <summary>
    /// detail is the text that StrengthUsePanel puts into its item description label when it wakes.
    /// </summary>
    public string detail;                                               //道具描述
    public string icon;                                                 //道具图标
    /// <summary>
    /// effecttype and parametereffect work as a pair: a type code plus the number that goes with
    /// it.
    /// </summary>
    public int effecttype;                                              //效果类型
    public int parametereffect;                                         //参数效果数值
    public int autouse;                                                 //自动使用
    public int tips;                                                    //是否显示提示
    public int modelID;                                                 //模型ID
    public int effectID;                                                //特效ID
    public string propmodelname;                                        //商店中道具绑定点
}

public struct PropTableStruct
{
    public static string SheetName = "道具表"; //数据表名称
    public static string KeyWords = "道具ID";//导出key标识
    public static string DataTablePath = "/Table/道具表.xls";//数据表路径 
}

public class PropTableDataFile : TableDataFile {

    public List<PropTable> PropTableList = new List<PropTable>();
}

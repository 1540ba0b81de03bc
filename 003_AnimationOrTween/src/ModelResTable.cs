/*
 * Describes one row of the model resource sheet. A row holds model, texture and animation
 * references and a bounding box given as center and size components. It also holds two small
 * arrays of nested serializable records for attached effects and glow settings, with the usual
 * static locator struct and list container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ModelResTable : TableBaseData
{
    public int Id;                                                      //模型资源ID
    public int JobId;                                                   //职业
    public string Name;                                                 //名称
    public string Icon;                                                 //头像
    public int Type;                                                    //模型类型
    /// <summary>
    /// Scale is an int here, while the bounding box fields are floats.
    /// </summary>
    public int Scale;                                                   //模型初始比例
    public int ModelId;                                                 //模型文件ID
    public string ModelBinding;                                         //模型绑定点
    public int BindingNum;                                              //绑定模型编号
    public int TextureId;                                               //贴图文件ID
    public float BoundCenterX;                                          //包围盒中心点X
    public float BoundCenterY;                                          //包围盒中心点Y
    public float BoundCenterZ;                                          //包围盒中心点Z
    public float BoundSizeX;                                            //包围盒尺寸X
    public float BoundSizeY;                                            //包围盒尺寸Y
    public float BoundSizeZ;                                            //包围盒尺寸Z
    public int MoveId;                                                  //动作ID
    /// <summary>
    /// Both arrays start with two null slots. An entry is present only after a ModelResEffect or
    /// GlowEffect object is assigned to it.
    /// </summary>
    public ModelResEffect[] modelResEffect = new ModelResEffect[2];
    public GlowEffect[] glowEffects = new GlowEffect[2];

    /// <summary>
    /// Unity serializes instances of a nested class inside a field only when the class is marked
    /// Serializable. Without the attribute, these array entries would not be saved.
    /// </summary>
    [Serializable]
    public class ModelResEffect
    {
        public int EffectId;
        public string Bind;
        public int Scale;
    }

    [Serializable]
    public class GlowEffect
    {
        public int TextureId;
        /// <summary>
        /// Colour channels are stored as separate ints rather than as a Unity Color, and this code
        /// does not fix their range.
        /// </summary>
        public int ColorR;
        public int ColorG;
        public int ColorB;
        public int ColorA;
        public float TileX;
        public float TileY;
    }
}

public struct ModelResTableStruct
{
    public static string SheetName = "模型资源表"; //数据表名称
    public static string KeyWords = "模型资源ID";//导出key标识
    public static string DataTablePath = "/Table/模型资源表.xls";//数据表路径 
}

public class ModelResTableDataFile : TableDataFile {

    public List<ModelResTable> ModelResTableList = new List<ModelResTable>();
}

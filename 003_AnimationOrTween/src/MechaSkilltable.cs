/*
 * Describes one row of the transformation skill sheet. A row holds unlock, cost, timing and bullet
 * fields, then six replacement position and skill ID pairs as separately numbered fields. Mode,
 * character, camera and sound references end the row, and a static locator struct and a list
 * container complete it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MechaSkillTable : TableBaseData
{
	public int MechaSkillID;                                                  //技能编号
    public int MechaSkillJob;                                                 //技能类型 枚举
    public string MechaSkillName;                                             //技能名称
    public string MechaSkillDes;                                              //技能描述
    public string MechaSkillIcon;                                             //技能ICON
    public int MechaOpenLevel;                                                 //解锁等级
    public int MechaBaseFighting;                                             //技能基础战力
    public int MechaSkillType;                                                //技能大类
	public int MechaRelease;                                                  //释放方式
    /// <summary>
    /// Cost is split into a type and a count, like the currency pairs in other tables.
    /// </summary>
    public int MechaConsumeType;                                              //消耗类型
    public int MechaConsumeCount;                                             //消耗数量
    /// <summary>
    /// Effective time, duration and cooldown are plain ints, and no unit is recorded for them in
    /// this code.
    /// </summary>
    public int MechaEffectiveTime;                                            //生效时间
    public int MechaContinueTime;                                             //持续时间
    public int MechaCoolTime;                                                 //cd
    public int MechaSkillBullet;                                              //子弹
    /// <summary>
    /// The replacement pairs are flat numbered fields, not an array, so adding another pair means
    /// adding two more fields.
    /// </summary>
    public int MechaRepleacePos1;                                             //替换位置1
    public int MechaRepleaceSkillID1;                                         //替换位置1对应的技能ID
    public int MechaRepleacePos2;                                             //替换位置2
    public int MechaRepleaceSkillID2;                                         //替换位置2对应的技能ID
    public int MechaRepleacePos3;                                             //替换位置3
    public int MechaRepleaceSkillID3;                                         //替换位置3对应的技能ID
    public int MechaRepleacePos4;                                             //替换位置4
    public int MechaRepleaceSkillID4;                                         //替换位置4对应的技能ID
    public int MechaRepleacePos5;                                             //替换位置5
    public int MechaRepleaceSkillID5;                                         //替换位置5对应的技能ID
    public int MechaRepleacePos6;                                             //替换位置6
    public int MechaRepleaceSkillID6;                                         //释放完变身后强制释放的技能
	public int MechaRepleaceMode;											  //替换位置加载的武侠ID
	public int MechaRepleaceCharacterID;                                      //替换位置显示模式
	public int CameraID;                                                      //镜头特写id
	public int SoundID;                                                		  //音效id


}

public struct MechaSkillTableStruct
{
    public static string SheetName = "变身技能表"; //数据表名称
    public static string KeyWords = "技能编号";//导出key标识
	/// <summary>
	/// This sheet uses the same workbook path as the buff, effect and bullet sheets; the sheet name
	/// is what selects it.
	/// </summary>
	public static string DataTablePath = "/Table/技能表.xls";//数据表路径 
}

public class MechaSkillTableDataFile : TableDataFile {

	public List<MechaSkillTable> MechaSkillTableList = new List<MechaSkillTable>();
}

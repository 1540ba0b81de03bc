using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one row of the monster sheet, keyed by EnemyID. The inline comments name each column in
/// the source sheet.
/// </summary>
[Serializable]
public class EnemysTable : TableBaseData
{
    public int EnemyID;//怪物编号
    public string Name;//名称
    public int Type;//类型
    public string MonsterIconID;//头像图标ID
    public int ModelID;//模型资源ID
    public float XScale;//怪物缩放系数
    public float YScale;
    public float ZScale;
    public int RefreshRate;//霸体角色刷新时间
    public int AttackType;//攻击方
    public int AttackInterval;//攻击时间
    public int AlertDistance;//警戒距离
    public int AlertArea;//警戒范围
    public int Attack;//物理攻击
    public int Defense;//物理防御
    public int HPValue;//生命值
    public int Crit;//暴击
    public int CritMultiple;//暴击伤害倍数
    public int CritRes;//暴击伤害减免
    public int RestatsShield;//护盾值
    public int RestatsShieldRes;//护盾伤害减免
    public int MoveSpeed;//移动速度
    public int SkillID1;//技能1编号
    public int SkillID2;//技能2编号
    public int SkillID3;//技能3编号
    public int SkillID4;//对话技能
    public int BuffID;//BuffID
	/// <summary>
	/// This has four fixed drop slots, each holding a drop id and a rate.
	/// </summary>
	public dropOut[] DropOut = new dropOut[4];
	public int SingleHPLimit;//血条数量：Boss血条把最大生命值分成的条数
	public int DisappearTime;//储蓄槽消失时间
	public float DisappearEffectOffset;//储蓄槽特效偏移
	public int DisappearCountdown;//储蓄槽消失倒计时
	public int BossDeadTime;//boss死亡特效

	/// <summary>
	/// These entries are serialized along with the row, so renaming id or rate breaks previously
	/// exported data.
	/// </summary>
	[Serializable]
	public class dropOut
	{
		public int id;
		public int rate;
	}
}

public struct EnemysTableStruct
{
    public static string SheetName = "怪物表"; //数据表名称
    public static string KeyWords = "怪物ID";//导出key标识
    public static string DataTablePath = "/Table/怪物表.xls";//数据表路径 
}

public class EnemysTableDataFile : TableDataFile {

    public List<EnemysTable> EnemysTableList = new List<EnemysTable>();
}

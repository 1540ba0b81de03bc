/*
 * Describes one row of the passive skill sheet. A row holds flat cost, level and link fields, plus
 * four fixed-size arrays of nested serializable records for buffs, affected skills, effects and
 * bullets. A static locator struct and a list container finish it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PassiveSkillTable : TableBaseData
{
	public int id;
	public string name;
	public int normal_icon_id;
	public int gray_icon_id;
	public string desc;
	public int open_level;
	public int attr_type;
	public int value_type;
	public int value1;
	public int value2;
	public int mat_id;
	public int skill_group_id;
	public int class_type;
	/// <summary>
	/// mat1 to mat3 and gold1 to gold3 are parallel numbered fields, one material and one gold
	/// value per digit.
	/// </summary>
	public int mat1;
	public int mat2;
	public int mat3;
	public int gold1;
	public int gold2;
	public int gold3;
	public int level;
	public int pre_id;
	public int next_id;
	public int power_arg1;                                               //潜力值提升计算参数
	public int power_arg2;
	public int power_arg3;
	public int effect_type;
	public int main_id;
	/// <summary>
	/// Each array is created with its stated number of null slots: 4, 5, 4 and 3. A slot holds data
	/// only after an object is assigned to it.
	/// </summary>
	public BuffOnTargetPass[] buffOnTarget = new BuffOnTargetPass[4];
	public AffectSkill[] affectSkill = new AffectSkill[5];
	public Effect[] effects = new Effect[4];
	public Bullet[] bullects = new Bullet[3];

	[Serializable]
	public class BuffOnTargetPass
	{
		public int id;
		public int rate;
	}

	[Serializable]
	public class AffectSkill
	{
		public int skill_id;
	}

	[Serializable]
	public class Effect
	{
		public int effect_id;
	}

	[Serializable]
	public class Bullet
	{
		public int init_bullect_id;
		public int sub_bullect_id;
	}
}

public struct PassiveSkillTableStruct
{
	public static string SheetName = "被动技能"; //数据表名称
	public static string KeyWords = "技能ID";//导出key标识
	public static string DataTablePath = "/Table/GD02_无烬之门_技能表_V0.5_李明.xls";//数据表路径 
}

public class PassiveSkillTableDataFile : TableDataFile {

	public List<PassiveSkillTable> PassiveSkillTableList = new List<PassiveSkillTable>();
}

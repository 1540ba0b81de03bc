using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// One row of the skill sheet; field order and names follow the sheet columns, so renaming a field
/// breaks the match with existing assets.
/// </summary>
[Serializable]
public class SkillTable : TableBaseData
{
    public int    SkillID; // 技能编号
    public int    CharClass; // 角色职业
    public int    CoolTime; // 冷却时间
    public int    OpenLevel; // 解锁等级
    public int    defaultLevel; // 开放等级
    public int    CostType; // 消耗类型
    public int    CostValue; // 消耗数值
    public string name; // 技能名字
    public string description; // 描述
    public string normal_icon_id; // 技能ICON
    public int    BaseFighting; // 默认战力
    public int    UpFighting; // 升级后增加战力
    public int    IsRealDamage; // 真实伤害
    public int    IsNormalAttack; // 是否是普通攻击
    public int    autoMoveMinDistance; // 自动行走触发距离
    public int    autoMoveDistance; // 自动行走的距离
    public int    SkillType; // 是否是远近技能
    public int    IsHideModel; // 是否隐藏
    public float  hideTime; // 隐藏时间
    public float  shadeTime; // 残影时间
    public float  hideOverTime; // 出现时间
    public float  AttackDistance; // 攻击距离
    public float  TurnDistance; // 转向距离
    public int    ReleaseConditionType; // 释放条件类型
    public int    ReleaseConditionParam; // 条件参数
    public int    ReleasePriority; // 释放优先级
    /// <summary>
    /// Fixed at five slots; rows with fewer bullets leave the remaining entries at zero.
    /// </summary>
    public int[]  BulletIdNo = new int[5]; // 子弹编号
    public int    isStrike; // 技能是否能打断
    public int    judgeCircleType; // 技能范围类型
    public float  judgeCircleParam1; // 技能范围距离
    public float  judgeCircleParam2; // 技能范围角度
    public float  judgeCircleXOffset; // 范围偏移值
    public float  judgeCircleZOffset; // 范围偏移值
    public float judgeCircleAngleOffset; // 技能范围角度
    public int    CameraID; // 摄像机
    public int    SoundID; // 音效编号
    public int    ReleaseType; // 技能释放模式
    public int    conjureTime; // 技能吟唱时间
    public int    speedRate; // 速度比例
    public int    isChangeSkill; // 是否改变技能
    /// <summary>
    /// Three slots, each starting null until filled from the sheet, so readers must check for null
    /// before using id or rate.
    /// </summary>
    public BuffOnSelf[] buffOnself = new BuffOnSelf[3];  // 技能释放增益BUFF
    public int    judgeCircleExistTime; // 技能范围存在时间

    [Serializable]
    public class BuffOnSelf    // 技能释放增益BUFF
    {
        public int  id;    // BUFFid
        public int  rate;  // 释放概率
    }  
}

/// <summary>
/// Sheet name, key column and workbook path used to locate this table; the skill, damage and
/// upgrade sheets all share one workbook.
/// </summary>
public struct SkillTableStruct
{
    public static string SheetName = "技能基础表";
    public static string KeyWords = "技能编号";
    public static string DataTablePath = "/Table/技能表.xls";
}

/// <summary>
/// Asset container holding every skill row in sheet order.
/// </summary>
public class SkillTableDataFile : TableDataFile
{
    public List<SkillTable> SkillTableList = new List<SkillTable>();
}

using UnityEngine;

/// <summary>
/// Starts at 1, so the default value 0 matches no skill type.
/// </summary>
public enum SkillType {
    Postive = 1, // 正面
    Screen = 2, // 全屏幕
    Shape = 3, // 范围
    Passive = 4, //被动技能
}

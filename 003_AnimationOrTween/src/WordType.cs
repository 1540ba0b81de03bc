using UnityEngine;

/// <summary>
/// Starts at 1, so the default value 0 matches no word type.
/// </summary>
public enum WordType {
    CharacterDecrease = 1, // 玩家减血
    CharacterIncrease = 2, // 玩家增加血量
    MonsterDecrease = 3, // 怪减血
    MonsterStrikeDecrease = 4, // 怪减血暴击
    Combo = 5, //　连击
    Drop = 6, // 掉落
    Character = 99,
}

/*
 * Assigns fixed integer IDs to named assets in one contiguous block, 20004 through 20022, with no
 * gaps between members.
 */
using UnityEngine;

public enum ResourceID : int {
    MainUIRoot = 20004,
    LoadingWindow = 20005,
    Char_item = 20006,
    UIBlood = 20007,
    CharacterNavMeshAgent = 20008,
    ShopCoinItem = 20009,
    ShopPropItem = 20010,
    ShopVipItem = 20011,
    ShopCharacterItem = 20012,
    ShopFashionItem = 20013,
    UIView = 20014,
    BattleWord = 20015,
    BackGroundMusic = 20016,
    StoryCamera = 20017,
    /// <summary>
    /// Fang and Yuan take adjacent IDs, 20018 and 20019.
    /// </summary>
    SkillRangeFang = 20018,
    SkillRangeYuan = 20019,
    PropTip = 20020,
    PropTipInfo = 20021,
    CommonTips = 20022,
}

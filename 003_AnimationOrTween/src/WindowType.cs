/*
 * Window identifiers with explicit values in separate numeric groups, where the order of
 * declaration differs from the numeric order.
 */
using UnityEngine;

public enum WindowType {
    // common window
    ConfirmWindow = 1001,
    WaittingWindow = 1002,
    NotifyWindow = 1003,

    LoginMainWin = 2000,
    MainNormalWin = 3000,
    GameBattleWin = 4000,
    /// <summary>
    /// Values 3002 to 3014 follow 4000 in the listing, and no member has 3001.
    /// </summary>
    EquipsWindow = 3002,
    CharacterWindow = 3003,
    SkillUpgradeWindow = 3004,
    WeaponWindow = 3005,
    SettingWindow = 3006,
    GiftBagWindow = 3007,
    ShopWindow = 3008,
    SigninWindow = 3009,
    StrengthWindow = 3010,
    GuideWindow = 3011,
    GotoBattleWindow = 3012,
    ExchangeWindow = 3013,
    WeiXinWindow = 3014,

    LevelWindow = 131000,
    /// <summary>
    /// StoryWindow sits below LevelWindow numerically.
    /// </summary>
    StoryWindow = 111000,
    
    /// <summary>
    /// Values 10 through 15 are below the 1001 group.
    /// </summary>
    PopupWindow = 10,

    //tips window
    SuspendTipsWindow = 11,

    NotEnoughCoinWindow = 12,
    //get new item window
    GetItemsWindow = 13,
    BuyCharacterSucessWindow = 14,

    //fashion
    FashionOutofDateWindow = 15,
}

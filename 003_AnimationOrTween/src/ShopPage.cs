using UnityEngine;

/// <summary>
/// Values run 0 to 5 without gaps, so an int index in that range casts straight to a page.
/// </summary>
public enum ShopPage : int {
    ZuanPage = 0, // 钻石页面
    GoldPage = 1, // 金币页
    VipPage = 2, // 贵族页
    FashionPage = 3, // 时装页
    CharacterPage = 4, // 机械师
    ItemPage = 5, //道具页面
}

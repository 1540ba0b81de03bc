/*
 * Fills two registries with asset locations: WindowManager.SetWindowPrefabInfo for windows keyed
 * by WindowType, and ResourceMgr.SetResourceInfo for other prefabs and assets keyed by ResourceID.
 * Each call passes an integer key, a path ending in .ui, an asset name and a final boolean, which
 * is true in every call here. The single static method keeps no state of its own, so everything it
 * sets lives in those two registries. The two kinds of call are interleaved rather than grouped by
 * registry.
 */
using UnityEngine;

/// <summary>
/// 资源预加载配置
/// </summary>
public class PrefabPathInfo
{
    /// <summary>
    /// 资源预加载配置初始化方法
    /// </summary>
    public static void InitPrefabPath()
    {
        // Each path is a folder under UI followed by the asset file, for example UI/Login plus
        // LoginMainWin.ui for the login window.
        WindowManager.SetWindowPrefabInfo( (int)WindowType.LoginMainWin, "UI/Login/LoginMainWin.ui", "LoginMainWin" ,true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.MainNormalWin, "UI/MainWindow/MainWindow.ui", "MainWindow", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.GameBattleWin, "UI/GameCore/GameBattleWin.ui", "GameBattleWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.EquipsWindow, "UI/Equipment/EquipWin.ui", "EquipWin", true);
        // The name argument follows the asset file, not the index. CharacterWindow loads
        // "CharacterWin" from CharacterWin.ui.
        WindowManager.SetWindowPrefabInfo( (int)WindowType.CharacterWindow, "UI/Character/CharacterWin.ui", "CharacterWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.SkillUpgradeWindow, "UI/SkillUpgrade/SkillUpgradeWin.ui", "SkillUpgradeWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.WeaponWindow, "UI/Weapon/WeaponWin.ui", "WeaponWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.SettingWindow, "UI/SettingWin/SettingWin.ui", "SettingWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.GiftBagWindow , "UI/GiftBagWin/GiftBagWin.ui", "GiftBagWin", true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.ShopWindow, "UI/Shop/ShopWin.ui", "ShopWin", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.SigninWindow, "UI/SigninWindow/SigninWindow.ui", "SigninWindow", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.StrengthWindow, "UI/Strenth/StrengthWindow.ui", "StrengthWindow", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.GuideWindow, "UI/Guide/GuideUI.ui", "GuideUI", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.GotoBattleWindow, "UI/GotoBattle/GotoBattle.ui", "GotoBattle", true );
        // ExchangeWin and WeiXinWin sit in the same UI/MainWindow folder as MainWindow.ui, not in
        // folders of their own.
        WindowManager.SetWindowPrefabInfo( (int)WindowType.ExchangeWindow, "UI/MainWindow/ExchangeWin.ui", "ExchangeWin", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.WeiXinWindow, "UI/MainWindow/WeiXinWin.ui", "WeiXinWin", true );


        // Both registries take a plain int key, so each ResourceID or WindowType value is cast;
        // the two index sets are kept apart.
        ResourceMgr.SetResourceInfo( (int)ResourceID.MainUIRoot, "UI/GameCore/MainUIRoot.ui", "MainUIRoot", true );
        // The loading screen goes through ResourceMgr rather than WindowManager, so it is looked
        // up by ResourceID.LoadingWindow and not by any WindowType value.
        ResourceMgr.SetResourceInfo( (int)ResourceID.LoadingWindow, "UI/Common/LoadingWindow.ui", "LoadingWindow" ,true);
        ResourceMgr.SetResourceInfo( (int)ResourceID.Char_item, "UI/Character/char_item.ui", "char_item", true );
		// The key is ResourceID.UIBlood, but the asset it points to is HUD.ui, so a lookup for
		// UIBlood yields the HUD prefab.
		ResourceMgr.SetResourceInfo( (int)ResourceID.UIBlood, "UI/GameCore/HUD.ui", "HUD",true );
		ResourceMgr.SetResourceInfo( (int)ResourceID.CharacterNavMeshAgent, "UI/GameCore/CharacterNavMeshAgent.ui", "CharacterNavMeshAgent",true );
        // Window registrations resume here after the ResourceMgr block; the order of calls follows
        // folder grouping, not registry.
        WindowManager.SetWindowPrefabInfo( (int)WindowType.LevelWindow, "UI/LevelWindow/LevelPanel.ui", "LevelPanel",true );
        WindowManager.SetWindowPrefabInfo(  (int)WindowType.StoryWindow, "UI/GameCore/StoryPanel.ui", "StoryPanel" ,true);

        // This is the only entry outside the UI folder. The name StoryCameraAnim matches the file,
        // not ResourceID.StoryCamera.
        ResourceMgr.SetResourceInfo( (int)ResourceID.StoryCamera, "Other/StoryCameraAnim.ui","StoryCameraAnim" ,true);
        WindowManager.SetWindowPrefabInfo( (int)WindowType.PopupWindow, "UI/Common/PopupPanel.ui", "PopupPanel",true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.SuspendTipsWindow, "UI/Common/SuspendTipsWindow.ui", "SuspendTipsWindow", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.NotEnoughCoinWindow, "UI/Common/NotEnoughCoinWindow.ui", "NotEnoughCoinWindow", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.GetItemsWindow, "UI/Common/GetItemsWindow.ui", "GetItemsWindow", true );
        WindowManager.SetWindowPrefabInfo( (int)WindowType.BuyCharacterSucessWindow, "UI/Common/BuyCharacterSucessWindow.ui", "BuyCharacterSucessWindow", true );
        // The enum member is spelled FashionOutofDateWindow, while the path and name use
        // FashionOutOfDate. The strings must match the asset file, not the enum spelling.
        WindowManager.SetWindowPrefabInfo( (int)WindowType.FashionOutofDateWindow, "UI/Common/FashionOutOfDateWindow.ui", "FashionOutOfDateWindow", true );

        // The SuspendTipsWindow asset is also registered through WindowManager above, under
        // WindowType.SuspendTipsWindow. Any path change must be made in both places.
        ResourceMgr.SetResourceInfo( (int)ResourceID.CommonTips, "UI/Common/SuspendTipsWindow.ui", "SuspendTipsWindow", true );
        // The shop window's item prefabs, one per page type, are registered as separate resources
        // so they can be fetched by ResourceID apart from ShopWin itself.
        ResourceMgr.SetResourceInfo( (int)ResourceID.ShopCoinItem, "UI/Shop/CoinPrefab.ui", "CoinPrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResourceID.ShopPropItem, "UI/Shop/ItemPagePrefab.ui", "ItemPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResourceID.ShopVipItem, "UI/Shop/VIPPagePrefab.ui", "VIPPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResourceID.ShopCharacterItem, "UI/Shop/CharacterPagePrefab.ui", "CharacterPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResourceID.ShopFashionItem, "UI/Shop/FashionPagePrefab.ui", "FashionPagePrefab" ,true);

        ResourceMgr.SetResourceInfo( (int)ResourceID.UIView, "UI/GameCore/UIView.ui", "UIView" ,true);
        ResourceMgr.SetResourceInfo( (int)ResourceID.BattleWord, "UI/GameCore/BattleWord.ui", "BattleWord" ,true);
        // The two skill range keys map to the files Fang.ui and Yuan.ui in UI/GameCore, under the
        // names Fang and Yuan.
        ResourceMgr.SetResourceInfo( (int)ResourceID.SkillRangeFang, "UI/GameCore/Fang.ui", "Fang" ,true);
        ResourceMgr.SetResourceInfo( (int)ResourceID.SkillRangeYuan, "UI/GameCore/Yuan.ui", "Yuan", true);
        ResourceMgr.SetResourceInfo( (int)ResourceID.PropTip, "UI/GameCore/PropTip.ui", "PropTip" ,true);
        ResourceMgr.SetResourceInfo( (int)ResourceID.PropTipInfo, "UI/GameCore/PropTipInfo.ui", "PropTipInfo" ,true);

        // The background music entry is kept under the UI/SettingWin folder and uses the same .ui
        // extension and true flag as every other entry.
        ResourceMgr.SetResourceInfo( (int)ResourceID.BackGroundMusic, "UI/SettingWin/BackGroundMusic.ui", "BackGroundMusic",true );
    }

}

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
        // Fills both registries with a path and a name for each index. Run this before any of
        // these windows or resources is requested by index.
        WindowManager.SetWindowPrefabInfo( PrefabIndex.LoginMainWin, "UI/Login/LoginMainWin.ui", "LoginMainWin" ,true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.MainWindow, "UI/MainWindow/MainWindow.ui", "MainWindow", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.GameBattleWin, "UI/GameCore/GameBattleWin.ui", "GameBattleWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.EquipWin, "UI/Equipment/EquipWin.ui", "EquipWin", true);
        // The name argument follows the asset file, not the index. CharacterInfomationWin loads
        // "CharacterWin" from CharacterWin.ui.
        WindowManager.SetWindowPrefabInfo( PrefabIndex.CharacterInfomationWin, "UI/Character/CharacterWin.ui", "CharacterWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.SkillUpgradeWindow, "UI/SkillUpgrade/SkillUpgradeWin.ui", "SkillUpgradeWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.WeaponWin, "UI/Weapon/WeaponWin.ui", "WeaponWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.SettingWin, "UI/SettingWin/SettingWin.ui", "SettingWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.GiftBagWin , "UI/GiftBagWin/GiftBagWin.ui", "GiftBagWin", true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.ShopWin, "UI/Shop/ShopWin.ui", "ShopWin", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.SigninWin, "UI/SigninWindow/SigninWindow.ui", "SigninWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.StrengthWin, "UI/Strenth/StrengthWindow.ui", "StrengthWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.GuideUI, "UI/Guide/GuideUI.ui", "GuideUI", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.GotoBattle, "UI/GotoBattle/GotoBattle.ui", "GotoBattle", true );
        // ExchangeWin and WeiXinWin sit in the MainWindow folder, so the folder in a path need not
        // match the index name.
        WindowManager.SetWindowPrefabInfo( PrefabIndex.ExchangeWin, "UI/MainWindow/ExchangeWin.ui", "ExchangeWin", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.WeiXinWin, "UI/MainWindow/WeiXinWin.ui", "WeiXinWin", true );


        // ResourceMgr takes a plain int key, so each ResIndex value is cast. WindowManager takes
        // PrefabIndex directly, and the two index sets are kept apart.
        ResourceMgr.SetResourceInfo( (int)ResIndex.MainUIRoot, "UI/GameCore/MainUIRoot.ui", "MainUIRoot", true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.LoadingWindow, "UI/Common/LoadingWindow.ui", "LoadingWindow" ,true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.CharItem, "UI/Character/char_item.ui", "char_item", true );
		ResourceMgr.SetResourceInfo( (int)ResIndex.HUD, "UI/GameCore/HUD.ui", "HUD",true );
		ResourceMgr.SetResourceInfo( (int)ResIndex.CharacterNavMeshAgent, "UI/GameCore/CharacterNavMeshAgent.ui", "CharacterNavMeshAgent",true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.LevelPanel, "UI/LevelWindow/LevelPanel.ui", "LevelPanel",true );
        WindowManager.SetWindowPrefabInfo(  PrefabIndex.StoryPanel, "UI/GameCore/StoryPanel.ui", "StoryPanel" ,true);

        // This is the only entry outside the UI folder. The name StoryCameraAnim matches the file,
        // not ResIndex.StoryAnimPrefab.
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoryAnimPrefab, "Other/StoryCameraAnim.ui","StoryCameraAnim" ,true);
        WindowManager.SetWindowPrefabInfo( PrefabIndex.PopupPanel, "UI/Common/PopupPanel.ui", "PopupPanel",true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.SuspendTipsWindow, "UI/Common/SuspendTipsWindow.ui", "SuspendTipsWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.NotEnoughCoinWindow, "UI/Common/NotEnoughCoinWindow.ui", "NotEnoughCoinWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.GetItemsWindow, "UI/Common/GetItemsWindow.ui", "GetItemsWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.BuyCharacterSucessWindow, "UI/Common/BuyCharacterSucessWindow.ui", "BuyCharacterSucessWindow", true );
        WindowManager.SetWindowPrefabInfo( PrefabIndex.FashionOutOfDateWindow, "UI/Common/FashionOutOfDateWindow.ui", "FashionOutOfDateWindow", true );

        // The SuspendTipsWindow asset is also registered through WindowManager above, under
        // PrefabIndex. Any path change must be made in both places.
        ResourceMgr.SetResourceInfo( (int)ResIndex.SuspendTipsWindow, "UI/Common/SuspendTipsWindow.ui", "SuspendTipsWindow", true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoreCoin, "UI/Shop/CoinPrefab.ui", "CoinPrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoreItem, "UI/Shop/ItemPagePrefab.ui", "ItemPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoreVIP, "UI/Shop/VIPPagePrefab.ui", "VIPPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoreCharacter, "UI/Shop/CharacterPagePrefab.ui", "CharacterPagePrefab",true );
        ResourceMgr.SetResourceInfo( (int)ResIndex.StoreFashion, "UI/Shop/FashionPagePrefab.ui", "FashionPagePrefab" ,true);

        ResourceMgr.SetResourceInfo( (int)ResIndex.UIView, "UI/GameCore/UIView.ui", "UIView" ,true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.BattleWord, "UI/GameCore/BattleWord.ui", "BattleWord" ,true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.Fang, "UI/GameCore/Fang.ui", "Fang" ,true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.Yuan, "UI/GameCore/Yuan.ui", "Yuan", true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.PropTip, "UI/GameCore/PropTip.ui", "PropTip" ,true);
        ResourceMgr.SetResourceInfo( (int)ResIndex.PropTipInfo, "UI/GameCore/PropTipInfo.ui", "PropTipInfo" ,true);

        // Background music is registered as a resource under the SettingWin folder, with the same
        // .ui extension as the interface assets.
        ResourceMgr.SetResourceInfo( (int)ResIndex.BackGroundMusic, "UI/SettingWin/BackGroundMusic.ui", "BackGroundMusic",true );
    }

}

/*
 * Plays the start flow end to end. The logo step loads the tables and the player. The login start
 * button sends a new player into the first battle, or a player with seeded progress into the main
 * city, and Escape raises a quit popup. The first test restarts on the same data directory to
 * check what a new game wrote to disk. Assertions read the window stack, the scene name, UI labels
 * and saved XML.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The start jobs as the start program plays them: the logo scene's Logo2Control, then taps on the UI.
/// </summary>
public class StartTests
{
    [Fact]
    public void TheLogoLeadsToTheLoginWindowWhereStartGameSavesANewPlayerAndGoesToTheFirstBattle()
    {
        // Start returns the data directory so that Restart can reload the same saves.
        string dataDir = GameHarness.Start();
        StartLogo();
        // After the logo step, the level table is loaded and hero 5 exists.
        Assert.NotNull(TableManager.GetTableData((int)TableID.LevelTableID, 5010101));
        Assert.NotNull(Player.Instance.GetSpecificHero(5));
        Assert.Equal("Login", SceneSwitcher.CurrentSceneName);
        Assert.Equal((int)WindowType.LoginMainWin, WindowManager.GetCurrentWindow());
        Assert.NotNull(Find("LoginMainWin(Clone)/StartBtn"));

        Tap("LoginMainWin(Clone)/StartBtn");
        // A new save goes straight to level 5010101 instead of the main city.
        Assert.Equal(5010101, Singleton<LevelManager>.Instance.GetCurFightLevel().id);
        Assert.NotEqual("Login", SceneSwitcher.CurrentSceneName);
        Application.Quit();

        // Reading after a restart shows that the 1500 gold and hero 5's battle slot were written
        // to disk, not only held in memory.
        GameHarness.Restart(dataDir);
        List<Cmd.ItemBase> items = XmlConvert<List<Cmd.ItemBase>>.GetData("PlayerCommonItemID");
        Assert.Equal(1500, items.Find(i => i.ItemID == 1020000).ItemCount);
        Cmd.PlayAttrInfo heroes = XmlConvert<Cmd.PlayAttrInfo>.GetData("PlayerCharacterID");
        Assert.Equal(1, heroes.heroAttrList.Find(h => h.heroId == 5).battleSequence);
    }

    [Fact]
    public void StartGameWithProgressShowsTheMainWindowWhoseButtonsOpenTheirWindowsAndCloseBack()
    {
        GameHarness.Start();
        // Progress (1, 2) marks an existing player, so the start button leads to the main city.
        SeedProgress(1, 2);
        // Guides done: on a new save at stage 2 the main window shows a guide (guide 1) before the sign-in.
        SeedGuidesDone();
        StartLogo();
        TapStartButton();
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        // The seeded save shows 1500 gold, 0 diamonds, 60 of 60 strength and VIP 0.
        Assert.Equal("1500", Label("MainWindow(Clone)/GoldLabel"));
        Assert.Equal("0", Label("MainWindow(Clone)/DiamondLabel"));
        Assert.Equal("60/60", Label("MainWindow(Clone)/StrengthLabel"));
        Assert.Equal("0", Label("MainWindow(Clone)/VipLabel"));

        // Today's sign-in pops up over the main window until it is claimed.
        Tap("SigninWindow(Clone)/GetRewardBtn");
        Tap("GetItemsWindow(Clone)/CloseBtn");
        Tap("SigninWindow(Clone)/CloseBtn");
        // The gift bag window follows the sign-in window and must be closed too before the main
        // window is current.
        Tap("GiftBagWin(Clone)/CloseBtn");
        // Strength drops from 60 to 10 before the button loop.
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -50);

        // Each entry pairs a main-window button with the window it must open and the object that
        // closes that window; the closing object's name differs from window to window.
        var buttons = new[]
        {
            ("EquipBtn", WindowType.EquipsWindow, "EquipWin(Clone)/CloseBtn"),
            ("SkillBtn", WindowType.SkillUpgradeWindow, "SkillUpgradeWin(Clone)/CloseBtn"),
            ("PlayerBtn", WindowType.CharacterWindow, "CharacterWin(Clone)/CloseButton"),
            ("WeaponBtn", WindowType.WeaponWindow, "WeaponWin(Clone)/CloseBtn"),
            ("ShopBtn", WindowType.ShopWindow, "ShopWin(Clone)/CloseBtn"),
            ("SettingBtn", WindowType.SettingWindow, "SettingWin(Clone)/CloseBtn"),
            ("ExchangeBtn", WindowType.ExchangeWindow, "ExchangeWin(Clone)/CloseBtn"),
            ("FightBtn", WindowType.LevelWindow, "LevelPanel(Clone)/BackBtn"),
            ("BattleGiftBtn", WindowType.GiftBagWindow, "GiftBagWin(Clone)/CloseBtn"),
            ("AddStrenthBtn", WindowType.StrengthWindow, "StrengthWindow(Clone)/BuyPanel/CloseBtn"),
        };
        foreach (var (button, window, close) in buttons)
        {
            Tap("MainWindow(Clone)/" + button);
            Assert.Equal((int)window, WindowManager.GetCurrentWindow());
            Tap(close);
            // Every close must return to MainNormalWin before the next button is tapped.
            Assert.Equal((int)WindowType.MainNormalWin, WindowManager.GetCurrentWindow());
        }
    }

    [Fact]
    public void EscapeAsksAndConfirmingQuits()
    {
        GameHarness.Start();
        StartLogo();
        Engine.PressKey(KeyCode.Escape);
        // The key press only takes effect once a frame runs, so the popup is not current before
        // RunFrame.
        Engine.RunFrame();

        Assert.Equal((int)WindowType.PopupWindow, WindowManager.GetCurrentWindow());
        Tap("PopupPanel(Clone)/CancelBtn");
        // Cancel closes the popup without asking to quit; a second Escape shows it again.
        Assert.False(Engine.QuitRequested);

        Engine.PressKey(KeyCode.Escape);
        Engine.RunFrame();
        Tap("PopupPanel(Clone)/OkBtn");
        Assert.True(Engine.QuitRequested);
    }
}

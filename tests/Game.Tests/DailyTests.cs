/*
 * Plays daily features through the harness's taps. StartMain seeds a chapter 2 save and four
 * sign-in records, runs the logo and login screens, and returns the data directory, so a test can
 * quit and then start again on the same save. The tests read labels, money and windows, and after
 * a restart they check what XmlConvert kept. The cases cover the sign-in reward and its seventh
 * day, buying and using stamina and the daily limit, timed stamina recovery, sound settings, a
 * refused gift code and tip texts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// Sign-in, stamina, settings, gift codes and tips, played from the main window.
/// </summary>
public class DailyTests
{
    // The main window of a player in chapter 2 (past the guides); signedToday: no sign-in reward due (lastPos: the last day claimed).
    static string StartMain(string dataDir = null, bool signedToday = false, int lastPos = 7)
    {
        // Without a data directory a new temp save is made; with one, the statics are reset and
        // the earlier save is used, as on a second launch.
        if (dataDir == null) dataDir = GameHarness.Start(); else GameHarness.Restart(dataDir);
        SeedProgress(2, 1);
        var signs = new List<Cmd.SigninDate>();
        for (int i = 0; i < 4; i++)
            signs.Add(new Cmd.SigninDate { VIPLevel = i, LastSigninDay = signedToday ? CommonMethodMgr.ConvertTimeToDays() : 0, LastSigninPos = lastPos });
        XmlConvert<List<Cmd.SigninDate>>.SaveData(signs, "PlayerSigninData");
        StartLogo();
        TapStartButton();
        // In this case a gift bag window is expected on top, and Tap fails the test if its close
        // button can't be touched.
        if (signedToday) Tap("GiftBagWin(Clone)/CloseBtn");
        return dataDir;
    }

    static int Power => Money(MoneyType.Power);

    [Fact]
    public void SigninPopsUpTodaysRewardIsClaimedOnceAndTheSeventhDayGivesTheFashion()
    {
        string dataDir = StartMain();
        // With lastPos 7 and no claim today, the sign-in window is expected to open first.
        Assert.Equal((int)WindowType.SigninWindow, WindowManager.GetCurrentWindow());

        Tap("SigninWindow(Clone)/GetRewardBtn");
        Assert.Equal("500", Label("GetItemsWindow(Clone)/Grid/Item(Clone)/Num"));
        // The 2000 is the 1500 gold that the gift code test sees untouched, plus the 500 reward.
        Assert.Equal(2000, Money(MoneyType.Gold));
        Tap("GetItemsWindow(Clone)/CloseBtn");
        // After the claim the button should ignore touches, so the reward is claimed only once a
        // day.
        Assert.False(UICamera.Tap(Find("SigninWindow(Clone)/GetRewardBtn")));
        Tap("SigninWindow(Clone)/Pages/2");
        Assert.Equal("signin_img_logo_vip2", Find("SigninWindow(Clone)/VIPSprite").GetComponent<UISprite>().spriteName);
        Tap("SigninWindow(Clone)/BuyVIPBtn");
        Assert.Equal((int)WindowType.ShopWindow, WindowManager.GetCurrentWindow());
        Application.Quit();

        GameHarness.Restart(dataDir);
        Cmd.SigninDate day = XmlConvert<List<Cmd.SigninDate>>.GetData("PlayerSigninData")[0];
        // From a seeded lastPos of 7, the claim is expected to wrap round to position 1 and record
        // today.
        Assert.Equal(1, day.LastSigninPos);
        Assert.Equal(CommonMethodMgr.ConvertTimeToDays(), day.LastSigninDay);

        // A lastPos of 6 makes the next claim the seventh day, whose reward is expected to be the
        // equipment 2055010.
        StartMain(dataDir, lastPos: 6);
        Tap("SigninWindow(Clone)/GetRewardBtn");
        Assert.NotNull(ItemDataManager.Instance.GetEquipFromID(2055010));
        Assert.Equal("波比时装一", Label("GetItemsWindow(Clone)/Grid/Item(Clone)/Name"));
    }

    [Fact]
    public void StaminaItemIsUsedElseBuyingIsUnpaidUntilTheVipPanel()
    {
        StartMain(signedToday: true);
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -10);

        Tap("MainWindow(Clone)/AddStrenthBtn");
        Tap("StrengthWindow(Clone)/BuyPanel/BuyBtn");
        // Tapping buy is expected to change neither the power nor today's purchase count.
        Assert.Equal(50, Power);
        Assert.Equal(0, Player.Instance.CurDayBuyCount);

        // With two purchases counted today, the stamina window is expected to show the VIP update
        // panel instead of the buy panel.
        Player.Instance.UpdateCurDayCount(2);
        Tap("StrengthWindow(Clone)/BuyPanel/CloseBtn");
        Tap("MainWindow(Clone)/AddStrenthBtn");
        Assert.True(Find("StrengthWindow(Clone)/UpdatePanel").activeSelf);
        Tap("StrengthWindow(Clone)/UpdatePanel/CloseBtn");

        ItemDataManager.Instance.AddItemByID(StrengthManager.BANG_BANG_ID, 1);
        Tap("MainWindow(Clone)/AddStrenthBtn");
        Tap("StrengthWindow(Clone)/UsePanel/UseBtn");
        // One item is expected to add 30 power, taking it from 50 to 80, and to be used up.
        Assert.Equal(80, Power);
        Assert.Equal(0, ItemDataManager.Instance.GetItemFromID(StrengthManager.BANG_BANG_ID).ItemCount);
    }

    [Fact]
    public void TodaysStaminaPurchasesStillCountAfterARestart()
    {
        string dataDir = StartMain(signedToday: true);
        // A purchase date of today in yyyy-MM-dd form with a count of 2; after the restart the
        // count should be kept, not reset.
        Player.Instance.UpdateBuyStaminaTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
        Player.Instance.UpdateCurDayCount(2);
        Application.Quit();

        StartMain(dataDir, signedToday: true);
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -10);
        Tap("MainWindow(Clone)/AddStrenthBtn");
        Assert.Equal(2, Player.Instance.CurDayBuyCount);
        Assert.True(Find("StrengthWindow(Clone)/UpdatePanel").activeSelf);
    }

    [Fact]
    public void StaminaComesBackOnePointAnIntervalUpToTheCap()
    {
        StartMain(signedToday: true);
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -10);
        // The last recovery time is put 10 seconds in the past before InitStrength reads it.
        int start = CommonMethodMgr.ConvertTimeToSeconds() - 10;
        Player.Instance.UpdateLastReTime(start);
        Singleton<StrengthManager>.Instance.InitStrength();

        // Two intervals of game time are expected to give 2 points, from 50 to 52, and to move the
        // saved recovery time forward.
        Engine.RunFor(StrengthManager.STRENGTH_UPDATE * 2f);
        Assert.Equal(52, Power);
        Assert.True(XmlConvert<Cmd.PlayAttrInfo>.GetData("PlayerCharacterID").staminaRecoveryTime > start);
        // Ten more intervals would reach 62, but power is expected to stop at the cap of 60.
        Engine.RunFor(StrengthManager.STRENGTH_UPDATE * 10f);
        Assert.Equal(60, Power);
    }

    [Fact]
    public void SoundSwitchesAreKeptAcrossARestart()
    {
        string dataDir = StartMain(signedToday: true);
        Tap("MainWindow(Clone)/SettingBtn");
        // Each tap turns a switch off; after the restart both should still be off, with the music
        // volume at 0.5.
        Tap("SettingWin(Clone)/ToggleMusic");
        Tap("SettingWin(Clone)/ToggleSound");
        Application.Quit();

        StartMain(dataDir, signedToday: true);
        Assert.False(AudioManager.MusicEnabled);
        Assert.False(AudioManager.SoundEnabled);
        Assert.Equal(0.5f, AudioManager.MusicVolume);
        Tap("MainWindow(Clone)/SettingBtn");
        Assert.False(Find("SettingWin(Clone)/ToggleMusic").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void AGiftCodeRefusedByTheServerGrantsNothing()
    {
        StartMain(signedToday: true);
        Tap("MainWindow(Clone)/ExchangeBtn");
        // With the code field empty, tapping exchange is expected to leave the exchange window
        // open.
        Tap("ExchangeWin(Clone)/DuiBtn");
        Assert.Equal((int)WindowType.ExchangeWindow, WindowManager.GetCurrentWindow());

        // Setting UIInput.value takes the place of typing; the refused code should give an empty
        // reward grid and leave gold at 1500.
        Find("ExchangeWin(Clone)/CodeInput").GetComponent<UIInput>().value = "ABCD1234";
        Tap("ExchangeWin(Clone)/DuiBtn");
        Assert.Equal((int)WindowType.GetItemsWindow, WindowManager.GetCurrentWindow());
        Assert.Equal(0, Find("GetItemsWindow(Clone)/Grid").transform.childCount);
        Assert.Equal(1500, Money(MoneyType.Gold));
    }

    [Fact]
    public void TipsShowWhatWasGotOrIsShort()
    {
        StartMain(signedToday: true);
        CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, 1020000, 500);
        // Item 1020000 with a count of 500 is expected to read as gold x500, wrapped in NGUI's
        // colour tags [4AA406] and [-].
        Assert.Equal("获得[4AA406]金币x500[-]", Label("CommonPannel/SuspendTipsWindow(Clone)/label"));

        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -10);
        Tap("MainWindow(Clone)/AddStrenthBtn");
        Player.Instance.UpdateCurDayCount(2);
        Engine.RunFor(3f);
        // With today's purchases used up, buying is expected to show the used-up tip and to return
        // to the main window.
        Tap("StrengthWindow(Clone)/BuyPanel/BuyBtn");
        Assert.Equal("今日购买次数已用完", Label("CommonPannel/SuspendTipsWindow(Clone)/label"));
        Assert.Equal((int)WindowType.MainNormalWin, WindowManager.GetCurrentWindow());
    }
}

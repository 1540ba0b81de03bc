/*
 * Drives the game through the harness from a fresh data directory: it seeds progress, starts the
 * logo scene, taps UI paths, then checks labels, money, saved preferences and guide data.
 * StartInCity is the shared setup, and it returns the data directory. Tests that check persistence
 * quit, restart on that same directory and start again. Billing answers unpaid unless a static
 * flag on AndroidJavaObject is set. Guide results are read back from the saved PlayerGuideData.
 */
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// Payments, gift bags, story and the new-player guide, played from the start program's taps.
/// </summary>
public class GiftTests
{
    /// <summary>
    /// Seeding sits between Start and StartLogo so the seeded data is in place when the game
    /// starts. With guideDone false the guides stay unfinished, and the start opens the first one
    /// instead of the sign-in window.
    /// </summary>
    static string StartInCity(bool guideDone = true)
    {
        string dataDir = GameHarness.Start();
        SeedProgress(1, 2);
        if (guideDone) SeedGuidesDone();
        StartLogo();
        TapStartButton();
        return dataDir;
    }

    [Fact]
    public void UnpaidGiftBagGrantsNothingAndAPaidOneCreditsItsItems()
    {
        StartInCity();
        Tap("SigninWindow(Clone)/CloseBtn");
        Assert.Empty(Engine.Exceptions);
        Tap("MainWindow(Clone)/FiveBtn");
        Assert.Equal("200", Label("GiftBagWin(Clone)/FiveGuard/laAttack"));
        int gold = Money(MoneyType.Gold);

        // With billing not answering paid, the tap leaves gold unchanged and the bag unbought.
        Tap("GiftBagWin(Clone)/FiveGuard/btnBuy");
        Assert.Equal(gold, Money(MoneyType.Gold));
        Assert.False(GiftBagControl.Instance.IsGiftBagBought(GiftType.FiveGuard));

        // The finally block resets the static flag even if the tap throws, so later taps and tests
        // see unpaid billing again. Once paid, the FiveGuard bag adds exactly 10000 gold and opens
        // the item window.
        AndroidJavaObject.TestBillingAnswersPaid = true;
        try { Tap("GiftBagWin(Clone)/FiveGuard/btnBuy"); }
        finally { AndroidJavaObject.TestBillingAnswersPaid = false; }
        Assert.Equal(gold + 10000, Money(MoneyType.Gold));
        Assert.True(GiftBagControl.Instance.IsGiftBagBought(GiftType.FiveGuard));
        Assert.Equal((int)WindowType.GetItemsWindow, WindowManager.GetCurrentWindow());
    }

    [Fact]
    public void TheMainWindowOffersTheNextBagByItselfAndARefusalOrASaleMovesTheRotationOn()
    {
        string dataDir = StartInCity();
        // Claiming the sign-in reward, then closing the item and sign-in windows, lets the main
        // window offer the Super bag by itself.
        Tap("SigninWindow(Clone)/GetRewardBtn");
        Tap("GetItemsWindow(Clone)/CloseBtn");
        Tap("SigninWindow(Clone)/CloseBtn");
        Assert.True(Find("GiftBagWin(Clone)/Super").activeSelf);
        // Closing the offer counts as a refusal, saved under GiftBagReJect_ plus the bag type's
        // number.
        Tap("GiftBagWin(Clone)/CloseBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("GiftBagReJect_" + (int)GiftType.Super));
        // With Activity marked as sold, the next start skips it and offers FiveGuard. It also
        // stores CurGiftSeq as 2 and resets the Super refusal count to 0.
        PlayerPrefs.SetInt("GiftBagSold_" + (int)GiftType.Activity, 1);
        Application.Quit();

        GameHarness.Restart(dataDir);
        StartLogo();
        TapStartButton();
        Assert.True(Find("GiftBagWin(Clone)/FiveGuard").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("CurGiftSeq"));
        Assert.Equal(0, PlayerPrefs.GetInt("GiftBagReJect_" + (int)GiftType.Super));
    }

    [Fact]
    public void ALevelStoryShowsItsLinesInTurnThenTheBattleGoesOn()
    {
        StartInCity();
        Tap("SigninWindow(Clone)/CloseBtn");
        Tap("MainWindow(Clone)/FightBtn");
        Tap("LevelPanel(Clone)/StartPopup/startBtn");
        Engine.RunFor(2f);
        // Lines and panels pair by index. Each tap on the story panel moves to the next line, on
        // the left, right, then left panel.
        string[] lines = { "前面就是野猪王的营地了，大家小心！", "哼，又来送死的小家伙！", "看我们怎么打败你！" };
        string[] sides = { "LeftPanel", "RightPanel", "LeftPanel" };
        for (int i = 0; i < lines.Length; i++)
        {
            Assert.Equal(lines[i], Label("StoryPanel(Clone)/" + sides[i] + "/Dialog"));
            Tap("StoryPanel(Clone)");
        }
        Engine.RunFor(1f);
        Assert.Null(Find("StoryPanel(Clone)"));
        Assert.True(Find("GameBattleWin(Clone)").activeInHierarchy);
    }

    [Fact]
    public void TheGuidesOpenInTurnAdvanceOnTheirButtonsAndARestartDoesNotRepeatThemAndAChainToAFinishedGuideEnds()
    {
        string dataDir = StartInCity(false);
        Assert.Null(Find("SigninWindow(Clone)"));
        // The tap's 1f wait lets the guide's next step appear before the following check.
        Tap("GuideUI(Clone)/PlayerBtn(Clone)", 1f);
        Assert.Equal("点击升级按钮，把英雄升到2级", Label("GuideUI(Clone)/Content"));
        Tap("GuideUI(Clone)/UpgradeButton(Clone)", 1f);
        Assert.Null(Find("GuideUI(Clone)"));
        Assert.Equal("lv.2", Label("CharacterWin(Clone)/CharCurLevel"));
        Tap("CharacterWin(Clone)/CloseButton", 1f);
        Assert.NotNull(Find("SigninWindow(Clone)"));

        // Each start opens the next unfinished guide: 8, then 5, whose level 1-2 opens guide 14; then none.
        foreach (string[] taps in new[] { new[] { "WeaponBtn(Clone)", "PowerUpButton(Clone)" },
            new[] { "FightBtn(Clone)", "startBtn(Clone)", "AutofightBtn(Clone)", "Blank" }, new string[0] })
        {
            // Each pass quits and restarts on the same data directory, so only saved guide
            // progress carries over. The empty last tap list checks that no guide opens at all.
            Application.Quit();
            GameHarness.Restart(dataDir);
            StartLogo();
            TapStartButton();
            foreach (string b in taps) Tap("GuideUI(Clone)/" + b, 1f);
            Assert.Null(Find("GuideUI(Clone)"));
        }
        Assert.NotNull(Find("SigninWindow(Clone)"));
        // FindAll keeps list order, so the ids come out in the order the saved list holds them.
        Assert.Equal(new[] { 1, 5, 8, 14 }, XmlConvert<Cmd.guideInfo>.GetData("PlayerGuideData").guideList.FindAll(g => g.isFinish).ConvertAll(g => g.guideId));

        // The chest guide chains to the elite guide's second step; with the elite guide done already, the guide ends.
        GameHarness.Start();
        SeedProgress(1, 5, 3);
        SeedGuidesDone();
        var guides = XmlConvert<Cmd.guideInfo>.GetData("PlayerGuideData");
        // The list index is the guide's enum value minus one, which assumes guides are stored in
        // id order starting at 1.
        guides.guideList[(int)GuideEnum.AWARD_BOX - 1].isFinish = false;
        XmlConvert<Cmd.guideInfo>.SaveData(guides, "PlayerGuideData");
        StartLogo();
        TapStartButton();
        Tap("SigninWindow(Clone)/CloseBtn");
        Tap("MainWindow(Clone)/FightBtn", 1f);
        Tap("GuideUI(Clone)/AwardBtn(Clone)", 1f);
        Tap("GuideUI(Clone)/getBtn(Clone)", 1f);
        Assert.Null(Find("GuideUI(Clone)"));
        // IsGuiding being false shows the chain into the finished elite guide ended the guiding,
        // rather than only hiding its UI.
        Assert.False(NewGuideManager.Instance.IsGuiding);
    }
}

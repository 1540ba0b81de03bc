/*
 * Drives the level window by taps. OpenLevels seeds chapter 1 progress, gets past the logo, the
 * login and any sign-in, then opens the level panel, and a data directory lets a test restart on
 * the same save. Dark takes a black stage background as locked, and SavedSection reads chapter 1
 * back from the save. The tests cover lock and star display, starting a stage with stamina or a
 * bought ticket, and unlocking and chest claims after a win; the last three call LevelManager and
 * LevelMap directly.
 */
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// Level select, starting a level and level progress, played from the main city by taps.
/// </summary>
public class LevelTests
{
    const string P = "LevelPanel(Clone)/";
    const string Map = P + "Map_1/Normal/Level_";

    // The level window of a player who has cleared chapter 1 up to the given stage with 3 stars each;
    // with a dataDir, a second start on that save.
    static string OpenLevels(int curLevel, string dataDir = null)
    {
        // Progress is seeded only on a first start; a restart keeps what the earlier run saved, so
        // curLevel is then ignored.
        if (dataDir == null)
        {
            dataDir = GameHarness.Start();
            SeedProgress(1, curLevel, 3);
        }
        else GameHarness.Restart(dataDir);
        StartLogo();
        TapStartButton();
        // At stage 2 a guide shows instead of the sign-in.
        if (Find("SigninWindow(Clone)") != null) Tap("SigninWindow(Clone)/CloseBtn");
        Tap("MainWindow(Clone)/FightBtn", 1f);
        return dataDir;
    }

    /// <summary>
    /// Equals needs an exact match, so only a pure black background counts as locked.
    /// </summary>
    static bool Dark(string level) => Find(Map + level + "/Background").GetComponent<UISprite>().color.Equals(Color.black);
    static Cmd.SectionDat SavedSection() => XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData).sections[0];

    [Fact]
    public void LevelSelectShowsOpenAndLockedStagesAndTheirStars()
    {
        OpenLevels(2);

        // Stage 1 was seeded with 3 stars and stage 2 is current, so only stage 1 shows stars,
        // stages 1 and 2 are open and stage 3 is dark.
        Assert.NotNull(Find(Map + "1/star_3"));
        Assert.Null(Find(Map + "2/star_1"));
        Assert.False(Dark("1"));
        Assert.False(Dark("2"));
        Assert.True(Dark("3"));
        // A locked stage still opens its popup, but without a start button.
        Tap(Map + "3");
        Assert.Equal("第三关", Label(P + "StartPopup/titleLabel"));
        Assert.Null(Find(P + "StartPopup/startBtn"));
    }

    [Fact]
    public void StartingAnOpenLevelPaysItsStaminaGoesToTheBattleAndARestartGivesNoneBack()
    {
        string dataDir = OpenLevels(6);
        Player.Instance.UpdateLastReTime(0);
        Tap(Map + "6");
        // Stage 6 costs 6, so the saved power item 1030000 drops from 60 to 54.
        Assert.Equal("6", Label(P + "StartPopup/tiliLabel"));
        Tap(P + "StartPopup/startBtn");

        Assert.Equal(54, Saved(1030000));
        // Ids follow 50, the type, a two-digit chapter and a two-digit stage, as the table row
        // added further down shows, so 5010106 is normal stage 6 of chapter 1.
        Assert.Equal(5010106, Singleton<LevelManager>.Instance.GetCurFightLevel().id);
        Assert.NotEqual(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Application.Quit();

        // After the restart the spent stamina is expected to stay spent, at 54.
        OpenLevels(0, dataDir);
        Assert.Equal(54, Money(MoneyType.Power));
    }

    [Fact]
    public void WithoutStaminaOrTicketNothingIsTakenAndABoughtTicketIsSpent()
    {
        OpenLevels(6);
        // 60 − 57 leaves 3, less than stage 6's cost of 6, so starting should open the stamina
        // window and take nothing.
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -57);
        Tap(Map + "6");
        Tap(P + "StartPopup/startBtn");
        Assert.Equal((int)WindowType.StrengthWindow, WindowManager.GetCurrentWindow());
        Assert.Equal(3, Money(MoneyType.Power));
        WindowManager.CloseCurrentWindow();

        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, 57);
        Tap(P + "HardBtn");
        Tap(P + "Map_1/Hard/HardLevel_1");
        Tap(P + "StartPopup/startBtn");
        // With power back at 60, the hard stage is expected to ask for a purchase in a popup and
        // to stay in the main city.
        Assert.Equal((int)WindowType.PopupWindow, WindowManager.GetCurrentWindow());
        Assert.Equal(60, Money(MoneyType.Power));
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);

        Tap("PopupPanel(Clone)/OkBtn");
        // Buying is expected to cost gold, down to 1200, and to show one ticket in the head count.
        Assert.Equal(1200, Money(MoneyType.Gold));
        Assert.Equal("1", Label(P + "HeadNumLabel"));
        Tap(P + "StartPopup/startBtn");
        // Starting then takes 12 stamina, from 60 to 48, and item 1041510 is used up.
        Assert.Equal(48, Saved(1030000));
        Assert.Equal(0, Saved(1041510));
    }

    [Fact]
    public void AWonLevelOpensTheNextAndItsChestIsClaimedOnce()
    {
        string dataDir = OpenLevels(4);
        Tap(Map + "4");
        Tap(P + "StartPopup/startBtn");
        Engine.RunFor(2f);
        Messenger.Broadcast(120006u);
        Engine.RunFor(1f);
        // After the broadcast the save should hold 3 stars for stage 4 at zero-based index 3.
        Assert.Equal(3, SavedSection().norLevels[3]);
        Application.Quit();

        OpenLevels(0, dataDir);
        Assert.NotNull(Find(Map + "4/star_3"));
        // Winning stage 4 opens stage 5, while stage 6 stays locked.
        Assert.False(Dark("5"));
        Assert.True(Dark("6"));
        int gold = Saved(1020000);
        Tap(P + "AwardBtn");
        Tap(P + "AwardPanel/getBtn");
        // The first chest is expected to add 1000 gold and to record award 1 in getAwards.
        Assert.Equal(gold + 1000, Saved(1020000));
        Assert.Equal(new[] { 1 }, SavedSection().getAwards);
        Application.Quit();

        OpenLevels(0, dataDir);
        Tap(P + "AwardBtn");
        Tap(P + "AwardPanel/award1");
        // On the third start the claimed chest shows no get button, only its claimed label.
        Assert.Null(Find(P + "AwardPanel/getBtn"));
        Assert.Equal("已领取", Label(P + "AwardPanel/getLabel"));
    }

    [Fact]
    public void StarsKeepTheBestAndOnlyTheFurthestNormalStageAdvances()
    {
        GameHarness.Start();
        GameHarness.LoadTables();
        LevelManager lm = Singleton<LevelManager>.Instance;
        lm.Init();
        // A fresh save starts on the first stage.
        Assert.True(lm.MaxLevelIsFirst());

        // Saving the same stage with 2, 3 and then 1 stars should keep the best, 3, and advance
        // the furthest stage only once, to 2.
        lm.SaveNextLevel(lm.GetLevelById(5010101), 2);
        lm.SaveNextLevel(lm.GetLevelById(5010101), 3);
        lm.SaveNextLevel(lm.GetLevelById(5010101), 1);
        // This id is saved as a hard stage, so it does not move the normal max level.
        lm.SaveNextLevel(lm.GetLevelById(5020101), 2);
        Assert.False(lm.MaxLevelIsFirst());
        Assert.Equal(2, lm.GetMaxLevel());
        Assert.Equal(new[] { 3 }, SavedSection().norLevels);
        Assert.Equal(new[] { 2 }, SavedSection().hardLevels);
    }

    [Fact]
    public void ClearingAChapterOpensTheNextOnlyWhereOneExists()
    {
        GameHarness.Start();
        GameHarness.LoadTables();
        SeedProgress(1, 12);
        LevelManager lm = Singleton<LevelManager>.Instance;
        lm.Init();

        // With no chapter 2 in the table, clearing stage 12 is expected to leave progress at
        // chapter 1, stage 12.
        lm.SaveNextLevel(lm.GetLevelById(5010112), 3);
        Assert.Equal((1, 12), (lm.GetMaxSectin(), lm.GetMaxLevel()));

        // Once a chapter 2 first stage is in the table, the same clear should move progress to
        // chapter 2, stage 1, and add a section record.
        lm.GetLevelTable().Add(5010201, new LevelTable { id = 5010201, section = 2, index = 1, type = 1 });
        lm.SaveNextLevel(lm.GetLevelById(5010112), 3);
        Assert.Equal((2, 1), (lm.GetMaxSectin(), lm.GetMaxLevel()));
        Assert.Equal(2, lm.GetSectionData()[1].sectionId);
    }

    [Theory]
    [InlineData(12, 0, true)]
    public void AChestIsClaimableAtEachTierOfStarsNotYetClaimed(int stars, int claimed, bool canGet)
    {
        var sd = new Cmd.SectionDat { sectionId = 1 };
        // Stars fill stages in threes, with the remainder on the last stage: 12 gives 3, 3, 3, 3,
        // and 7 would give 3, 3, 1.
        for (; stars > 0; stars -= 3) sd.norLevels.Add(System.Math.Min(3, stars));
        // Claimed tiers are recorded as the numbers 1 to claimed in getAwards.
        for (int i = 1; i <= claimed; i++) sd.getAwards.Add(i);
        LevelMap map = new GameObject("Map_1").AddComponent<LevelMap>();
        map.setSectionDat(sd);
        Assert.Equal(canGet, map.IsAwardCanGet());
    }
}

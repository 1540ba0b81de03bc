using UnityEngine;
using Xunit;

/// <summary>
/// Payments, gift bags, story and the new-player guide, played from the start program's taps.
/// </summary>
public class GiftTests
{
    const string Root = "MainUIRoot(Clone)/";

    static string StartInCity(bool guideDone = true)
    {
        string dataDir = GameHarness.Start();
        var progress = new Cmd.AllLevelDat { curSection = 1, curLevel = 2 };
        progress.sections.Add(new Cmd.SectionDat { sectionId = 1 });
        XmlConvert<Cmd.AllLevelDat>.SaveData(progress, PlayerPrefID.AllLevelData);
        if (guideDone)
        {
            var guides = new Cmd.guideInfo();
            for (int i = 1; i < System.Enum.GetValues(typeof(GuideEnum)).Length; i++)
                guides.guideList.Add(new Cmd.guideItem { guideId = i, isFinish = true });
            XmlConvert<Cmd.guideInfo>.SaveData(guides, "PlayerGuideData");
        }
        new GameObject("Logo").AddComponent<Logo2Control>();
        Engine.RunFor(1f);
        Tap("LoginMainWin(Clone)/StartBtn");
        Engine.RunFor(1f);
        return dataDir;
    }

    static bool Tap(string path)
    {
        bool done = UICamera.Tap(GameObject.Find(Root + path));
        Engine.RunFor(1f);
        return done;
    }

    static int Gold() => ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold);

    [Fact]
    public void UnpaidGiftBagGrantsNothingAndAPaidOneCreditsItsItems()
    {
        StartInCity();
        Assert.True(Tap("SigninWindow(Clone)/CloseBtn"));
        Assert.Empty(Engine.Exceptions);
        Tap("MainWindow(Clone)/FiveBtn");
        Assert.Equal("200", GameObject.Find(Root + "GiftBagWin(Clone)/FiveGuard/laAttack").GetComponent<UILabel>().text);
        int gold = Gold();

        Tap("GiftBagWin(Clone)/FiveGuard/btnBuy");
        Assert.Equal(gold, Gold());
        Assert.False(GiftBagControl.Instance.IsGiftBagBought(GiftType.FiveGuard));

        AndroidJavaObject.TestBillingAnswersPaid = true;
        try { Tap("GiftBagWin(Clone)/FiveGuard/btnBuy"); }
        finally { AndroidJavaObject.TestBillingAnswersPaid = false; }
        Assert.Equal(gold + 10000, Gold());
        Assert.True(GiftBagControl.Instance.IsGiftBagBought(GiftType.FiveGuard));
        Assert.Equal((int)WindowType.GetItemsWindow, WindowManager.GetCurrentWindow());
    }

    [Fact]
    public void RefusingAnAutoOpenedBagMovesTheRotationOnAndASoldBagStaysHidden()
    {
        StartInCity();
        PlayerPrefs.SetInt("GiftBagSold_" + (int)GiftType.Super, 1);
        GiftBagControl.Instance.OpenNextBagWin();
        Engine.RunFor(0.5f);
        Assert.True(GameObject.Find(Root + "GiftBagWin(Clone)/Activity").activeSelf);
        Tap("GiftBagWin(Clone)/CloseBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("GiftBagReJect_" + (int)GiftType.Activity));

        GiftBagControl.Instance.OpenNextBagWin();
        Engine.RunFor(0.5f);
        Assert.True(GameObject.Find(Root + "GiftBagWin(Clone)/FiveGuard").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("CurGiftSeq"));
        Assert.False(GiftBagControl.Instance.OpenGiftBagWin(GiftType.Super));
    }

    [Fact]
    public void ALevelStoryShowsItsLinesInTurnThenTheBattleGoesOn()
    {
        StartInCity();
        Tap("SigninWindow(Clone)/CloseBtn");
        Tap("MainWindow(Clone)/FightBtn");
        Tap("LevelPanel(Clone)/StartPopup/startBtn");
        Engine.RunFor(2f);
        string[] lines = { "前面就是野猪王的营地了，大家小心！", "哼，又来送死的小家伙！", "看我们怎么打败你！" };
        string[] sides = { "LeftPanel", "RightPanel", "LeftPanel" };
        for (int i = 0; i < lines.Length; i++)
        {
            Assert.Equal(lines[i], GameObject.Find(Root + "StoryPanel(Clone)/" + sides[i] + "/Dialog").GetComponent<UILabel>().text);
            Assert.True(Tap("StoryPanel(Clone)"));
        }
        Engine.RunFor(1f);
        Assert.Null(GameObject.Find(Root + "StoryPanel(Clone)"));
        Assert.True(GameObject.Find(Root + "GameBattleWin(Clone)").activeInHierarchy);
    }

    [Fact]
    public void TheGuidePointsAtItsButtonAdvancesOnItAndIsNotRepeated()
    {
        string dataDir = StartInCity(false);
        Assert.Null(GameObject.Find(Root + "SigninWindow(Clone)"));
        Assert.True(Tap("GuideUI(Clone)/FightBtn(Clone)"));
        Assert.NotNull(GameObject.Find(Root + "LevelPanel(Clone)"));
        Assert.Equal("点击开始按钮，挑战关卡1-2", GameObject.Find(Root + "GuideUI(Clone)/Content").GetComponent<UILabel>().text);
        Assert.True(Tap("GuideUI(Clone)/Blank"));
        Assert.Null(GameObject.Find(Root + "GuideUI(Clone)"));
        Application.Quit();

        GameHarness.Restart(dataDir);
        new GameObject("Logo").AddComponent<Logo2Control>();
        Engine.RunFor(1f);
        Tap("LoginMainWin(Clone)/StartBtn");
        Assert.Null(GameObject.Find(Root + "GuideUI(Clone)"));
        Assert.NotNull(GameObject.Find(Root + "SigninWindow(Clone)"));
    }
}

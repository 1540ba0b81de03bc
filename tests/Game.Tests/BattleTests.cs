using UnityEngine;
using Xunit;

/// <summary>
/// A level fought from the start program's touches: entering, fighting, winning, losing and the in-battle buttons.
/// </summary>
public class BattleTests
{
    const string Root = "MainUIRoot(Clone)/";
    const string W = Root + "GameBattleWin(Clone)/";

    // Level 1-3 (curLevel 3, guides done) entered from the main city's level map.
    static string EnterLevel(int vip = 0)
    {
        string dataDir = GameHarness.Start();
        var progress = new Cmd.AllLevelDat { curSection = 1, curLevel = 3 };
        progress.sections.Add(new Cmd.SectionDat { sectionId = 1 });
        XmlConvert<Cmd.AllLevelDat>.SaveData(progress, PlayerPrefID.AllLevelData);
        var guides = new Cmd.guideInfo();
        for (int i = 1; i < System.Enum.GetValues(typeof(GuideEnum)).Length; i++)
            guides.guideList.Add(new Cmd.guideItem { guideId = i, isFinish = true });
        XmlConvert<Cmd.guideInfo>.SaveData(guides, "PlayerGuideData");
        new GameObject("Logo").AddComponent<Logo2Control>();
        Engine.RunFor(1f);
        Tap(Root + "LoginMainWin(Clone)/StartBtn");
        Tap(Root + "SigninWindow(Clone)/CloseBtn");
        Tap(Root + "MainWindow(Clone)/FightBtn");
        Tap(Root + "LevelPanel(Clone)/StartPopup/startBtn");
        Engine.RunFor(1f);
        return dataDir;
    }

    static bool Tap(string path)
    {
        bool done = UICamera.Tap(GameObject.Find(path));
        Engine.RunFor(0.5f);
        return done;
    }

    static string Label(string name) => GameObject.Find(W + name).GetComponent<UILabel>().text;
    static Hero CurHero => Player.Instance.CurHero;
    static Enemy First => GameCoreController.Instance.EnemyList[0];
    static int Hp(CharacterBase c) => c.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);

    static void Fight(int taps)
    {
        UICamera.Drag(GameObject.Find(W + "JoyStick"), new Vector2(0, 50));
        Engine.RunFor(0.3f);
        UICamera.Release(GameObject.Find(W + "JoyStick"));
        Engine.RunFor(2f);
        for (int i = 0; i < taps && !BattleManager.Instance.IsOver(); i++) Tap(W + "Skills/AttackBtn");
    }

    [Fact]
    public void EnteringALevelPlacesTheHeroShowsTheWindowAndSpawnsTheFirstWave()
    {
        EnterLevel();
        Assert.Equal("136/136", Label("roleHpLabel"));
        Assert.Equal("skill_6105010", GameObject.Find(W + "Skills/Skill1Btn/m_iconSpr").GetComponent<UISprite>().spriteName);
        Assert.StartsWith("02:5", Label("Time/timeLabel"));
        Assert.Equal(2, GameCoreController.Instance.EnemyList.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheJoystickMovesAndTheButtonsHitWithCooldownAndMpCost()
    {
        EnterLevel();
        Vector3 start = CurHero.CatchedTrans.position;
        Fight(4);
        Assert.NotEqual(start, CurHero.CatchedTrans.position);
        Assert.Equal(0f, CurHero.CatchedTrans.position.y);
        Assert.True(Hp(First) < 300);

        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP, 30);
        int enemyHp = Hp(First);
        Tap(W + "Skills/Skill1Btn");
        Assert.True(Hp(First) < enemyHp);
        int mp = CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP);
        Assert.True(mp < 30 + 2 * 10, "cost paid");
        enemyHp = Hp(First);
        Tap(W + "Skills/Skill1Btn");
        Assert.Equal(enemyHp, Hp(First));
        Engine.RunFor(3f);
        Assert.True(Hp(CurHero) < 1360, "enemies hit back");
    }

    [Fact]
    public void KillingAllWavesWinsWithStarsRewardsAndTheNextLevelSaved()
    {
        EnterLevel();
        int gold = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold);
        Fight(80);
        Assert.True(BattleManager.Instance.IsOver());
        Engine.RunFor(4f);
        Assert.True(GameObject.Find(W + "Panle_Win").activeInHierarchy);
        Assert.Equal(3, BattleManager.Instance.GetStars());
        Tap(W + "Panle_Win/OkBtn");
        Tap(W + "Panel_Reward/Card1");
        Tap(W + "Panel_Reward/OkBtn");
        Engine.RunFor(5f);
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Assert.True(ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold) > gold);
        Assert.Equal(4, XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData).curLevel);
    }

    [Fact]
    public void WhenTheTeamFallsTheUnpaidReviveRevivesNobodyAndExitGainsNothing()
    {
        EnterLevel();
        int gold = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold);
        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        Engine.RunFor(6f);
        Assert.True(Tap(W + "Panel_Die/BuyBtn"));
        Assert.True(CurHero.Dead);
        Tap(W + "Panel_Die/CloseBtn");
        Assert.True(Tap(W + "Panle_Lose/CloseBtn"));
        Engine.RunFor(3f);
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Assert.Equal(gold, ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold));
        Assert.Equal(3, XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData).curLevel);
    }

    [Fact]
    public void InBattleFoodPauseAndTheAutoFightLockThenAPaidVipFightsByItself()
    {
        EnterLevel();
        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 500);
        Tap(W + "Food/FoodBtn");
        Assert.True(Hp(CurHero) > 500);
        Assert.Equal(2, BattleManager.Instance.GetStars());

        Tap(W + "PauseBtn");
        Assert.Equal(0f, Time.timeScale);
        Tap(W + "Panle_Exit/ResumeBtn");
        Assert.Equal(1f, Time.timeScale);

        Tap(W + "AutoFoghtLock");
        Assert.NotNull(GameObject.Find(Root + "ShopWin(Clone)/VipPage"));
        AndroidJavaObject.TestBillingAnswersPaid = true;
        Transform pages = GameObject.Find(Root + "ShopWin(Clone)/VipPage/Pages").transform;
        string page = pages.GetChild(0).name;
        try { Tap(Root + "ShopWin(Clone)/VipPage/Pages/" + page + "/PriceButton"); }
        finally { AndroidJavaObject.TestBillingAnswersPaid = false; }
        Assert.Equal(1, Player.Instance.VipLevel);
        Tap(Root + "ShopWin(Clone)/CloseBtn");
        Tap(W + "Panle_Exit/ResumeBtn");
        Enemy enemy = First;
        Tap(W + "AutofightBtn");
        Engine.RunFor(10f);
        Assert.True(!GameCoreController.Instance.EnemyList.Contains(enemy) || Hp(enemy) < 300);
    }

    [Fact]
    public void TheDamageRuleSubtractsDefenceFloorsAtAFifthAndClampsHp()
    {
        EnterLevel();
        CharacterAttr hero = CurHero.CharacterAttribute, enemy = First.CharacterAttribute;
        var bullet = new BulletAttr { ID = 9105001 };
        hero.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT, 0);
        hero.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK, 1000);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, 0);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 100000);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        int strong = 100000 - Hp(First);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, 100000);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 100000);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        int weak = 100000 - Hp(First);
        Assert.InRange(weak * 5, strong * 0.85, strong * 1.15);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        Assert.Equal(0, Hp(First));
    }

    [Fact]
    public void EachFoodUpToTheLevelsThresholdsCostsAStarAndOnlyTwoAreEaten()
    {
        EnterLevel();
        for (int i = 0; i < 3; i++)
        {
            CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 500);
            Tap(W + "Food/FoodBtn");
        }
        Assert.Equal(1, BattleManager.Instance.GetStars());
        Assert.Equal(500, Hp(CurHero));
    }
}

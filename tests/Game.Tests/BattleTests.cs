using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// A level fought from the start program's touches: entering, fighting, winning, losing and the in-battle buttons.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Path prefix for the battle window's widgets; Find puts it under MainUIRoot(Clone).
    /// </summary>
    const string W = "GameBattleWin(Clone)/";

    // Level 1-3 (curLevel 3, guides done) entered from the main city's level map, the first battle after a start;
    // with vip or lineup, a new player's save at that VIP level with the last `lineup` heroes (5 first) in the lineup.
    static void EnterLevel(int vip = 0, int lineup = 1)
    {
        GameHarness.Start();
        SeedProgress(1, 3);
        SeedGuidesDone();
        if (vip > 0 || lineup > 1)
        {
            var player = new Cmd.PlayAttrInfo { vipLevel = vip, mainShowAvatar = 5 };
            for (int job = 1; job <= Player.MAX_HERO_COUNT; job++)
            {
                // Counting down from the highest job, the last `lineup` jobs get slots 1, 2 and so
                // on, and the rest get 0 and are disabled. With lineup 2 and a hero count of 5,
                // job 5 gets slot 1 and job 4 gets slot 2.
                int slot = job > Player.MAX_HERO_COUNT - lineup ? Player.MAX_HERO_COUNT + 1 - job : 0;
                // IDs are built from the job. Job 4 gives attribute ID (100 + 4) * 10000 + 1 =
                // 1040001 and fashion ID 2050000 + 4000 = 2054000.
                player.heroAttrList.Add(new Cmd.HeroAttrInfo { heroId = job, heroAttrID = (100 + job) * 10000 + 1, isEnable = slot > 0 ? 1 : 0, battleSequence = slot, curFaishonID = 2050000 + job * 1000 });
            }
            XmlConvert<Cmd.PlayAttrInfo>.SaveData(player, "PlayerCharacterID");
        }
        StartLogo();
        TapStartButton();
        Tap("SigninWindow(Clone)/CloseBtn");
        Tap("MainWindow(Clone)/FightBtn");
        Tap("LevelPanel(Clone)/StartPopup/startBtn");
        // One second of frames lets the level load before any test reads it.
        Engine.RunFor(1f);
    }

    static Hero CurHero => Player.Instance.CurHero;
    /// <summary>
    /// The first enemy in the current list. It throws once the list is empty, so tests read it
    /// while a wave is still alive.
    /// </summary>
    static Enemy First => GameCoreController.Instance.EnemyList[0];
    static int Hp(CharacterBase c) => c.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);

    static void Fight(int taps)
    {
        // Pushes the joystick up by 50 screen units for 0.3 s to walk the hero, then lets the
        // battle run for 2 s.
        UICamera.Drag(Find(W + "JoyStick"), new Vector2(0, 50));
        Engine.RunFor(0.3f);
        UICamera.Release(Find(W + "JoyStick"));
        Engine.RunFor(2f);
        // Each tap runs 0.5 s of frames, so 80 taps give the battle at most 40 s. The loop stops
        // early once the battle is over.
        for (int i = 0; i < taps && !BattleManager.Instance.IsOver(); i++) Tap(W + "Skills/AttackBtn");
    }

    [Fact]
    public void EnteringALevelPlacesTheHeroShowsTheWindowAndSpawnsTheFirstWave()
    {
        EnterLevel();
        Assert.Equal("136/136", Label(W + "roleHpLabel"));
        Assert.Equal("skill_6105010", Find(W + "Skills/Skill1Btn/m_iconSpr").GetComponent<UISprite>().spriteName);
        // The level timer counts down, so after the frames run so far it must show somewhere from
        // 02:50 to 02:59.
        Assert.StartsWith("02:5", Label(W + "Time/timeLabel"));
        Assert.Equal(2, GameCoreController.Instance.EnemyList.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheJoystickMovesAndTheButtonsHitWithCooldownAndMpCostAndFullRageTransforms()
    {
        EnterLevel();
        Vector3 start = CurHero.CatchedTrans.position;
        Fight(4);
        Assert.NotEqual(start, CurHero.CatchedTrans.position);
        // Walking keeps the hero on the ground plane.
        Assert.Equal(0f, CurHero.CatchedTrans.position.y);
        Assert.True(Hp(First) < 300);

        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP, 30);
        int enemyHp = Hp(First);
        // The MP cost is taken at the tap itself, before any frame runs, while the damage lands
        // within the next half second.
        Assert.True(UICamera.Tap(Find(W + "Skills/Skill1Btn")));
        var skill = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, 6105010);
        Assert.Equal(30 - skill.CostValue, CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP));
        Engine.RunFor(0.5f);
        Assert.True(Hp(First) < enemyHp);
        enemyHp = Hp(First);
        // A second tap right after the first is still on cooldown, so the enemy's HP must not
        // change.
        Tap(W + "Skills/Skill1Btn");
        Assert.Equal(enemyHp, Hp(First));
        Engine.RunFor(3f);
        Assert.True(Hp(CurHero) < 1360, "enemies hit back");

        // The shape skill (no skill-table row) with a target at hand: it pays its rage and transforms.
        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX));
        // Two seconds let the transformation begin after the tap.
        Tap(W + "Skills/Skill4Btn", 2f);
        Assert.Equal(0, CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE));
        Assert.True(CurHero.IsShapeChangeing);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KillingAllWavesWinsWithStarsRewardsAndTheNextLevelSaved()
    {
        EnterLevel();
        int gold = Money(MoneyType.Gold);
        Fight(80);
        Assert.True(BattleManager.Instance.IsOver());
        // Four seconds for the win panel to appear after the last kill.
        Engine.RunFor(4f);
        Assert.True(Find(W + "Panle_Win").activeInHierarchy);
        Assert.Equal(3, BattleManager.Instance.GetStars());
        Tap(W + "Panle_Win/OkBtn");
        Tap(W + "Panel_Reward/Card1");
        Tap(W + "Panel_Reward/OkBtn");
        Engine.RunFor(5f);
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Assert.True(Money(MoneyType.Gold) > gold);
        // Winning saves the next level: curLevel goes from the seeded 3 to 4.
        Assert.Equal(4, XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData).curLevel);
    }

    [Fact]
    public void WhenTheTeamFallsTheUnpaidReviveRevivesNobodyAndExitGainsNothing()
    {
        EnterLevel();
        int gold = Money(MoneyType.Gold);
        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        // With 1 HP the enemies finish the hero within six seconds, which brings up the death
        // panel.
        Engine.RunFor(6f);
        // Pressing the revive button without paying must leave the hero dead.
        Tap(W + "Panel_Die/BuyBtn");
        Assert.True(CurHero.Dead);
        Tap(W + "Panel_Die/CloseBtn");
        Assert.True(Find("GiftBagWin(Clone)/Battle").activeSelf);
        Tap("GiftBagWin(Clone)/CloseBtn");
        Tap(W + "Panle_Lose/CloseBtn");
        Engine.RunFor(3f);
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Assert.Equal(gold, Money(MoneyType.Gold));
        // A loss keeps the seeded level 3.
        Assert.Equal(3, XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData).curLevel);
    }

    [Fact]
    public void LeavingRightAfterAKillBanksTheDropsStillOnTheGround()
    {
        EnterLevel();
        int gold = Money(MoneyType.Gold);
        // One HP makes the first attack tap a kill, and exiting right away must still bank the
        // gold it dropped.
        First.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        Fight(1);
        Tap(W + "PauseBtn");
        Tap(W + "Panle_Exit/ExitBtn", 3f);
        Assert.Equal(SceneMapManager.MainCityScene, SceneSwitcher.CurrentSceneName);
        Assert.True(Money(MoneyType.Gold) > gold);
    }

    [Fact]
    public void WhenTheHeroFallsTheNextLivingLineupHeroFightsOn()
    {
        // With a hero count of 5, lineup 2 puts jobs 5 and 4 in the team, so job 4 takes over when
        // the first hero falls.
        EnterLevel(lineup: 2);
        Hero first = CurHero;
        first.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        Engine.RunFor(6f);
        Assert.True(first.Dead);
        Assert.Equal(4, CurHero.JobID);
        Assert.False(CurHero.Dead);
        Assert.False(BattleManager.Instance.IsOver());
        Assert.Null(Find(W + "Panel_Die"));
    }

    [Fact]
    public void InBattleEachFoodUpToTheLevelsThresholdsCostsAStarPauseStopsTimeAndTheAutoFightLockOpensTheVipShop()
    {
        EnterLevel();
        Assert.Equal("2", Label(W + "FoodNumLabel"));
        CommonItem food = ItemDataManager.Instance.GetMaxBooldItem();
        int owned = food.ItemCount;
        CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 500);
        // Each food eaten costs one of the three stars. The first one takes the stars from 3 to 2
        // and lowers the owned count in the save by one.
        Tap(W + "Food/FoodBtn");
        Assert.True(Hp(CurHero) > 500);
        Assert.Equal(owned - 1, Saved(food.ItemID));
        Assert.Equal(2, BattleManager.Instance.GetStars());
        // Of these two taps, only the first heals. Stars end at 1, and the last tap leaves HP at
        // the 500 set just before it.
        for (int i = 0; i < 2; i++)
        {
            CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 500);
            Tap(W + "Food/FoodBtn");
        }
        Assert.Equal(1, BattleManager.Instance.GetStars());
        Assert.Equal(500, Hp(CurHero));

        Tap(W + "PauseBtn");
        // Pausing sets the time scale to 0, and Resume restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        Tap(W + "Panle_Exit/ResumeBtn");
        Assert.Equal(1f, Time.timeScale);

        // Without VIP the auto-fight button takes no touch, and the lock over it opens the shop's
        // VIP page instead.
        Assert.False(UICamera.Tap(Find(W + "AutofightBtn")));
        Tap(W + "AutoFoghtLock");
        Assert.NotNull(Find("ShopWin(Clone)/VipPage"));
    }

    [Fact]
    public void AVipFightsByItself()
    {
        EnterLevel(vip: 1);
        Assert.Equal(1, Player.Instance.VipLevel);
        Enemy enemy = First;
        Tap(W + "AutofightBtn");
        Engine.RunFor(10f);
        // Ten seconds of auto-fight with no joystick or button input must kill or wound the first
        // enemy.
        Assert.True(!GameCoreController.Instance.EnemyList.Contains(enemy) || Hp(enemy) < 300);
    }

    [Fact]
    public void TheDamageRuleSubtractsDefenceFloorsAtAFifthAndClampsHp()
    {
        EnterLevel();
        CharacterAttr hero = CurHero.CharacterAttribute, enemy = First.CharacterAttribute;
        var bullet = new BulletAttr { ID = 9105001 };
        // Setting crit to 0 removes a random crit from the result. The 100000 HP keeps each hit
        // short of a kill, so the damage reads as HP lost.
        hero.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT, 0);
        hero.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK, 1000);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, 0);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 100000);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        int strong = 100000 - Hp(First);
        // The game also records each hit against the hero's role ID.
        Assert.Equal(strong, GameCoreController.Instance.HerosHurtValue[CurHero.RoleID]);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, 100000);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 100000);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        int weak = 100000 - Hp(First);
        // With defence far above attack, the damage floors near a fifth of the undefended hit, and
        // the ±15% band allows for variation between hits. For example, if strong is 1000, weak
        // must lie between 170 and 230.
        Assert.InRange(weak * 5, strong * 0.85, strong * 1.15);
        enemy.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 1);
        CommonMethodMgr.CalculateCharacterHurt(hero, enemy, bullet, Vector3.zero);
        // A hit far larger than the 1 HP left must leave HP at 0, not below it.
        Assert.Equal(0, Hp(First));
    }
}

/*
 * Drives the main city's shop, hero, equipment, weapon and skill windows through taps on named UI
 * objects. It then checks the money, hero attributes and saved XML data that result. StartInCity
 * seeds a save at progress (1, 2) with guides done, runs the logo and start button, closes the
 * sign-in window and adds diamonds, so each test begins at the main window. SavedEquip and
 * SavedHeroAttrId read back what the game persisted rather than its in-memory state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// Shop, heroes, equipment, weapon and skills, played from the main city by taps.
/// </summary>
public class ShopTests
{
    static void StartInCity(int diamonds)
    {
        GameHarness.Start();
        SeedProgress(1, 2);
        SeedGuidesDone();
        StartLogo();
        TapStartButton();
        // The sign-in window pops up over the main window on entry; closing it without claiming
        // returns to the main window.
        Tap("SigninWindow(Clone)/CloseBtn");
        // The new save starts with 0 diamonds, so after this call the balance equals the diamonds
        // argument.
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Zuan, diamonds);
    }

    static Cmd.EquipBase SavedEquip(int id) => XmlConvert<List<Cmd.EquipBase>>.GetData("PlayerEquipsID").Find(e => e.ItemID == id);

    /// <summary>
    /// Returns the attribute id saved for the given hero; after one upgrade of hero 5 the tests
    /// expect 1050002.
    /// </summary>
    static int SavedHeroAttrId(int job) =>
        XmlConvert<Cmd.PlayAttrInfo>.GetData("PlayerCharacterID").heroAttrList.Find(h => h.heroId == job).heroAttrID;

    /// <summary>
    /// Buys one level for hero 5, the hero the character window opens on, for 100 gold; later tests
    /// need that level before an equip power-up or a skill upgrade is allowed.
    /// </summary>
    static void LevelUpBobi()
    {
        Tap("MainWindow(Clone)/PlayerBtn");
        Tap("CharacterWin(Clone)/UpgradeButton");
        Tap("CharacterWin(Clone)/CloseButton");
    }

    // Shop
    [Fact]
    public void ShopTabsSwitchAndGoldDiamondPricesPayWhileMoneyPricesEndUnpaid()
    {
        StartInCity(30);
        const string S = "ShopWin(Clone)/";
        Tap("MainWindow(Clone)/ShopBtn");
        Assert.True(Find(S + "ZuanPage").activeSelf);
        // The diamond page's item is priced in real money, and the test expects that purchase to
        // end unpaid, so diamonds stay at 30.
        Tap(S + "ZuanPage/item1");
        Assert.Equal(30, Money(MoneyType.Zuan));

        Tap(S + "GoldBtn");
        // The test expects the diamond page to be gone, not just hidden, once the gold tab is
        // open.
        Assert.Null(Find(S + "ZuanPage"));
        Assert.NotNull(Find(S + "GoldPage"));
        Tap(S + "GoldPage/1");
        // Gold item 1 trades 10 diamonds for gold: diamonds go from 30 to 20 and gold from 1500 to
        // 2500.
        Assert.Equal((20, 2500), (Money(MoneyType.Zuan), Money(MoneyType.Gold)));

        Tap(S + "ItemBtn");
        UICamera.Tap(Find(S + "ItemPage/Scrollview/2/Buybutton"));
        Engine.RunFrame();
        // Item 1020000 holds the saved gold count: 2500 minus 300 leaves 2200, and one item
        // 1041510 is stored.
        Assert.Equal((2200, 1), (Saved(1020000), Saved(1041510)));
        Assert.NotNull(Find("CommonPannel/SuspendTipsWindow(Clone)"));

        Tap(S + "CharacterBtn");
        Tap(S + "CharacterPage/Panel/CharacterPagePrefab(Clone)/Buybutton");
        // Attribute 4 reads 1 once a hero is owned; hero 1 costs 1000 gold, taking 2200 down to
        // 1200.
        Assert.Equal(1, Player.Instance.GetSpecificHero(1).CharacterAttribute.GetValue(4));
        Assert.Equal(1200, Money(MoneyType.Gold));
        Tap("BuyCharacterSucessWindow(Clone)/CloseBtn");
        // The next hero's page (the first now shows it as bought).
        Assert.True(UICamera.Tap(Find(S + "CharacterPage/Panel").transform.GetChild(1).Find("Buybutton").gameObject));
        // The second hero's price ends unpaid, so after half a second it is still not owned and
        // diamonds stay at 20.
        Engine.RunFor(0.5f);
        Assert.Equal(0, Player.Instance.GetSpecificHero(2).CharacterAttribute.GetValue(4));
        Assert.Equal(20, Money(MoneyType.Zuan));
    }

    [Fact]
    public void FashionTriesOnTakesOffAndIsBoughtForGoldAndWorn()
    {
        StartInCity(0);
        const string F = "ShopWin(Clone)/FashionPage/";
        const string Item = F + "FashionScrollview/FashionPagePrefab(Clone)/";
        Tap("MainWindow(Clone)/ShopBtn");
        Tap("ShopWin(Clone)/FashionBtn");
        Hero bobi = Player.Instance.GetSpecificHero(5);
        // Attribute 9 holds the worn suit; it is kept so the test can check that trying the suit
        // on and taking it off leaves it unchanged.
        int suit = bobi.CharacterAttribute.GetValue(9);
        Tap(Item + "DressBtn");
        Assert.Equal("脱下", Label(Item + "ButtonLabel"));
        Tap(Item + "DressBtn");
        Assert.Equal("试穿", Label(Item + "ButtonLabel"));
        Assert.Equal(suit, bobi.CharacterAttribute.GetValue(9));

        Tap(Item + "BuyBtn");
        Tap(F + "BuyPanel/BuyButton");
        // Starting from 1500 gold, the suit costs 800 and leaves 700, and the bought suit is worn
        // at once.
        Assert.Equal(700, Money(MoneyType.Gold));
        Assert.Equal(2055010, bobi.CharacterAttribute.GetValue(9));
        Assert.Equal(-1, SavedEquip(2055010).TimeOut);
        Assert.Equal("脱下", Label(Item + "ButtonLabel"));
        // No exceptions are expected anywhere in the try-on and purchase.
        Assert.Empty(Engine.Exceptions);
    }

    // Heroes
    [Fact]
    public void AHeroLevelsUpForItsRowCostUnlocksForGoldAndOneKeyMaxEndsUnpaid()
    {
        StartInCity(0);
        const string C = "CharacterWin(Clone)/";
        Tap("MainWindow(Clone)/PlayerBtn");
        // The first upgrade of hero 5 costs 100 gold, so gold goes from 1500 to 1400.
        Assert.Equal("100", Label(C + "CoinNeed"));
        Tap(C + "UpgradeButton");
        Assert.Equal(("lv.2", "45", "146"), (Label(C + "CharCurLevel"), Label(C + "CharAttackValue"), Label(C + "CharLifeValue")));
        Assert.Equal(1400, Money(MoneyType.Gold));
        Assert.Equal(1050002, SavedHeroAttrId(5));

        // One-key max is expected to end unpaid, leaving the level at 2.
        Tap(C + "FullUpgradeButton");
        Assert.Equal("lv.2", Label(C + "CharCurLevel"));

        // charCell0 selects hero 1, which is not owned yet, so the upgrade button turns into a buy
        // button.
        Tap(C + "Scrollview/charCell0");
        Assert.Equal("购买", Label(C + "UpgradeOrBuyLabel"));
        Tap(C + "UpgradeButton");
        Assert.Equal(1, Player.Instance.GetSpecificHero(1).CharacterAttribute.GetValue(4));
        // 1400 minus 1000 for hero 1 leaves 400.
        Assert.Equal(400, Money(MoneyType.Gold));
    }

    [Fact]
    public void AtLevelFiftyTheUpgradeButtonGivesWayToTheMaxMark()
    {
        StartInCity(0);
        // The test expects this call to leave hero 5 at level fifty, where MaxLabel replaces the
        // upgrade button.
        Player.Instance.HeroUpdateLevel(5, 49);
        Tap("MainWindow(Clone)/PlayerBtn");
        Assert.Null(Find("CharacterWin(Clone)/UpgradeButton"));
        Assert.NotNull(Find("CharacterWin(Clone)/MaxLabel"));
    }

    // Equipment
    [Fact]
    public void AnEquipPowersUpUpToTheHeroLevelAndWithoutGoldGoesToTopUp()
    {
        StartInCity(0);
        const string E = "EquipWin(Clone)/";
        Tap("MainWindow(Clone)/EquipBtn");
        Tap(E + "ClothButton");
        // At hero level 1 the equip cannot be powered up, so the button is absent.
        Assert.Null(Find(E + "PowerUpButton"));
        Tap(E + "CloseBtn");
        LevelUpBobi();

        Tap("MainWindow(Clone)/EquipBtn");
        Tap(E + "ClothButton");
        Assert.Equal("+6", Label(E + "Attrs/CurValue1"));
        Tap(E + "PowerUpButton");
        // Powering up lifts the equip to +2 and its first attribute from +6 to +7 for 100 gold:
        // 1400 after the hero level becomes 1300.
        Assert.Equal(("+2", "+7"), (Label(E + "EquipLevelLabel"), Label(E + "Attrs/CurValue1")));
        Assert.Equal(2, SavedEquip(2025110).PowerUpLevel);
        Assert.Equal(1300, Saved(1020000));

        Tap(E + "Scrollview/NextButton");
        Assert.Equal("购买", Label(E + "PowerUpButton/PowerUpLabel"));
        Tap(E + "PowerUpButton");
        // With no gold, buying opens the not-enough-coin window.
        Assert.Equal((int)WindowType.NotEnoughCoinWindow, WindowManager.GetCurrentWindow());
        string payment = null;
        // Event 800 carries the payment request that the OK button raises, as a product name and a
        // paid flag.
        Messenger.AddListener<string, bool>(800u, (product, paid) => payment = product + " " + paid);
        Tap("NotEnoughCoinWindow(Clone)/OkBtn");
        Assert.Equal("jewels_300 False", payment);
        // The unpaid request leaves hero 4 unowned.
        Assert.Equal(0, Player.Instance.GetSpecificHero(4).CharacterAttribute.GetValue(4));
    }

    // Weapon
    [Fact]
    public void TheWeaponRefinesAfterBuyingStonesFromThePopupAndPreviewsItsLevels()
    {
        StartInCity(0);
        const string W = "WeaponWin(Clone)/";
        Tap("MainWindow(Clone)/WeaponBtn");
        Tap(W + "RefinePage");
        Tap(W + "PowerUpButton");
        // With no refine stones, powering up asks through a popup whose title says there is not
        // enough material.
        Assert.Equal("材料不足", Label("PopupPanel(Clone)/TitleLabel"));
        Tap("PopupPanel(Clone)/OkBtn");
        // Confirming the popup buys stones, so the count shows 5 against 1 needed.
        Assert.Equal("5/1", Label(W + "RefineMaterial/MatNumLabel"));

        Tap(W + "PowerUpButton");
        // Refining uses one stone, 5 to 4, and the next level needs 2.
        Assert.Equal(("精炼等级：1", "4/2"), (Label(W + "CurLevelLabel"), Label(W + "RefineMaterial/MatNumLabel")));
        Assert.Equal(1, SavedEquip(2065110).RefineLevel);
        // Gold goes from 1500 to 900 across the stones and the refine, and the saved item 1043610
        // holds the 4 stones.
        Assert.Equal((900, 4), (Saved(1020000), Saved(1043610)));

        Tap(W + "PreviewItems/PreviewButton");
        Tap(W + "PreviewItems/PreviewLevels/2");
        Assert.Equal("weapon_btn_level_n", Find(W + "PreviewItems/PreviewLevels/2").GetComponent<UISprite>().spriteName);
    }

    // Skills
    [Fact]
    public void ASkillUpgradesWhileBelowTheHeroLevelAndAHoldShowsItsTips()
    {
        StartInCity(0);
        const string K = "SkillUpgradeWin(Clone)/";
        LevelUpBobi();
        Tap("MainWindow(Clone)/SkillBtn");
        // Hero 5 at level 2 lets skill 1 rise to level 2; the tip then asks for hero level 3.
        Tap(K + "UpgradeBtn");
        Assert.Equal("Lv2", Label(K + "Skills/Skill1/Label_level"));
        Assert.Equal("角色3级可升级", Label(K + "TipsLabel"));
        // 1500 minus 100 for the hero level and 100 for the skill leaves 1300.
        Assert.Equal(1300, Money(MoneyType.Gold));
        var saved = XmlConvert<Cmd.playerSkillInfo>.GetData("PlayerOwnSkillListID").playerSkillList.Find(j => j.jobID == 5);
        Assert.Equal(2, saved.heroSkillBaseList[0].skillLevel);

        GameObject skill1 = Find(K + "Skills/Skill1");
        // Sends a press with no release and holds it for a second, which is expected to open the
        // tips for skill one.
        UICamera.Notify(skill1, "OnPress", true);
        Engine.RunFor(1f);
        Assert.True(Find(K + "UpgradeTips").activeSelf);
        Assert.StartsWith("技能一", Label(K + "UpgradeTips/Title"));
    }
}

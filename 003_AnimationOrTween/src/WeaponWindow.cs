/*
 * Runs a weapon upgrade window. A character scroll view picks a profession, and the window shows
 * that hero's weapon as a 3D model with its name, level, attributes and upgrade cost, on either a
 * power-up page or a refine page. Centring a head, switching tabs and a finished upgrade all lead
 * to ShowWeaponAttrs, which rebuilds the model when needed and then calls PowerUpPageInit or
 * RefinePageInit. Those two methods build a ButtonStates flag set. UpdateButton turns the flags
 * into button colours and text, and ButtonsClick reads them to decide what the single action
 * button does. FocusProfession, CurEquipID and CurPage hold the shared selection, which the tab,
 * preview and action handlers read.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponWindow : WindowBase
{
    /// <summary>
    /// Bit flags, one bit each, so several can be combined with |. The page builders start from one
    /// base value and OR on extra conditions, and the code tests a flag with (ButtonState &amp;
    /// flag) == flag.
    /// </summary>
    public enum ButtonStates
    {
        Normal = 1 << 0,
        NotActived = 1 << 1,
        NotEnoughGold = 1 << 2,
        NotEnoughZuan = 1 << 3,
        NotEnoughMaterial = 1 << 4,
        NotEnoughCharLevel = 1 << 5
    }

    /// <summary>
    /// Selects which of the two page builders ShowWeaponAttrs calls and which upgrade request the
    /// action button sends.
    /// </summary>
    private enum PageStates
    {
        PowerUp,
        Refine
    }

    public GameObject Weapon;
    public GameObject PowerUpButton;
    public GameObject ButtonMaskSprite;
    public GameObject MaxLevelLabel;
    public GameObject PreviewItems;
    public GameObject PreviewButton;
    public GameObject ReturnButton;

    public GameObject PowerUpPage;
    public GameObject RefinePage;
    public GameObject RefineMaterial;
    public GameObject PreviewLevels;

    public GameObject MaterialTips;

    public GameObject BackGrounds;
    public GameObject CloseBtn;

    public List<GameObject> Levels;

    public List<UILabel> CurAttrName;
    public List<UILabel> CurAttrValue;
    public List<UILabel> NextAttrName;
    public List<UILabel> NextAttrValue;

    public UILabel WeaponFCLabel, CurLevelLabel, NextLevelLabel, WeaponNameLabel, WeaponLevelLabel, WeaponRefineLevelLabel, WeaponDetailLabel, NotEnoughLevelLabel,FCLabel;

    public UISprite WeaponColorSprite;

    public CharacterScrollView Scrollview;

    /// <summary>
    /// Flag set rebuilt by PowerUpPageInit or RefinePageInit on each refresh. UpdateButton and
    /// ButtonsClick read it, so it always describes the last page that was drawn.
    /// </summary>
    private ButtonStates ButtonState;

    private PageStates CurPage;

    /// <summary>
    /// Model resource id of the weapon model now shown. -1 means no model exists yet, so the first
    /// ShowWeaponAttrs call always builds one.
    /// </summary>
    private int CurModelRes = -1;

    /// <summary>
    /// Profession whose weapon is shown; -1 means none. CenterOnHead refreshes only when the
    /// centred profession differs from this value.
    /// </summary>
    private int FocusProfession = -1;
    /// <summary>
    /// Profession to centre on the next time the window becomes active; consumed and reset to -1 by
    /// OnActive.
    /// </summary>
    private int JumpProfession = -1;
    private int CurEquipID;
    /// <summary>
    /// Index into Levels of the selected refine preview level; -1 means no level is highlighted
    /// yet.
    /// </summary>
    private int CurPreviwLevel = -1;
    private int WeaponEffect = 0;

    private UISprite PowerUpPageSprite, RefinePageSprite, WeaponFrame, WeaponIcon, GoldSprite, MaterialFrameSprite, MaterialItemSprite, PowerUpRedPoint, RefineRedPoint;

    private UILabel GoldNumLabel, PowerUpLabel, MaterialNumLabel;

    private List<UISprite> LevelSprites, LevelProSprites;

    private GameObject WeaponObj;

    private Effect PowerUpEffect, RefineEffect, FCEffect;

    /// <summary>
    /// Per profession, the refine effect id currently attached to the weapon. It lets
    /// ShowWeaponAttrs detect when a refine has changed the effect, so the old one can be removed
    /// from the hero before the new one is added.
    /// </summary>
    private Dictionary<int, int> HeroWeaponEffects;

    private bool isopenactive;

    /// <summary>
    /// Resets the selection state before WindowInit wires the widgets, so a freshly created window
    /// starts with no focus, no model and no pending jump.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        FocusProfession = -1;
        JumpProfession = -1;
        CurModelRes = -1;
        WeaponEffect = 0;
        HeroWeaponEffects = new Dictionary<int, int>();
        WindowInit();
    }

    /// <summary>
    /// Caches child widgets by fixed child names and hooks up click handlers. A missing child makes
    /// GetComponent fail here, at creation, rather than later during a refresh.
    /// </summary>
    private void WindowInit()
    {
        // The scroll view reports each newly centred character through this callback, and that is
        // the main way the selected profession changes.
        Scrollview.objectOnCenter = CenterOnHead;
        GoldSprite = PowerUpButton.transform.FindChild("GoldSprite").GetComponent<UISprite>();
        GoldNumLabel = PowerUpButton.transform.FindChild("NumLabel").GetComponent<UILabel>();
        PowerUpLabel = PowerUpButton.transform.FindChild("PowerUpLabel").GetComponent<UILabel>();
        MaterialFrameSprite = RefineMaterial.transform.GetComponent<UISprite>();
        MaterialItemSprite = RefineMaterial.transform.FindChild("MatSprite").GetComponent<UISprite>();
        MaterialNumLabel = RefineMaterial.transform.FindChild("MatNumLabel").GetComponent<UILabel>();
        WeaponFrame = Weapon.transform.GetComponent<UISprite>();
        WeaponIcon = Weapon.transform.FindChild("ItemSprite").GetComponent<UISprite>();
        PowerUpPageSprite = PowerUpPage.transform.GetComponent<UISprite>();
        RefinePageSprite = RefinePage.transform.GetComponent<UISprite>();
        PowerUpRedPoint = PowerUpPage.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
        RefineRedPoint = RefinePage.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
        CurPreviwLevel = -1;
        LevelSprites = new List<UISprite>();
        LevelProSprites = new List<UISprite>();
        // LevelSprites and LevelProSprites are filled in the same order as Levels, so a level
        // index found in LevelsClick addresses the matching entries of all three lists.
        for (int i = 0; i < Levels.Count; i++)
        {
            UISprite levelSprite = Levels[i].transform.GetComponent<UISprite>();
            UISprite proSprite = Levels[i].transform.FindChild("ProSprite").GetComponent<UISprite>();
            UIEventListener.Get(Levels[i]).onClick = LevelsClick;
            LevelSprites.Add(levelSprite);
            LevelProSprites.Add(proSprite);
        }
        // All five buttons share one handler; ButtonsClick tells them apart by comparing the
        // clicked object with each field.
        UIEventListener.Get(PowerUpButton).onClick = ButtonsClick;
        UIEventListener.Get(PowerUpPage).onClick = ButtonsClick;
        UIEventListener.Get(RefinePage).onClick = ButtonsClick;
        UIEventListener.Get(PreviewButton).onClick = ButtonsClick;
        UIEventListener.Get(ReturnButton).onClick = ButtonsClick;

        // Press, not click: MaterialPress shows the tips while the material is held down and hides
        // them on release.
        UIEventListener.Get(RefineMaterial).onPress = MaterialPress;
    }

    /// <summary>
    /// Reads FocusProfession, so callers must set it before calling; CenterOnHead assigns it first
    /// for that reason.
    /// </summary>
    private void CheckEquipsRedPoint()
    {
        PowerUpRedPoint.enabled = ItemDataManager.Instance.CheckWeaponPowerUp(FocusProfession);
        RefineRedPoint.enabled = ItemDataManager.Instance.CheckWeaponRefine(FocusProfession);
    }

    public override void OnActive()
    {
        base.OnActive();
        var panel = GetComponent<UIPanel>();
        // Sets the panel to draw from render queue 2900 upward.
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        panel.startingRenderQueue = 2900;
        Scrollview.OnlyResetCharacters();
        // A pending jump takes priority over re-showing the current focus. FocusProfession is
        // cleared first so that, if centring reports this profession through CenterOnHead, the
        // inequality check there does not skip the refresh.
        if (JumpProfession > 0)
        {
            FocusProfession = -1;
            Scrollview.CenterOnPro(JumpProfession);
            JumpProfession = -1;
        }
        else if(FocusProfession > 0)
        {
            Equipment equip = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, EquipmentPart.Weapon);
            CheckEquipsRedPoint();
            ShowWeaponAttrs(equip.ItemID, FocusProfession, CurPage);
        }
    }

    /// <summary>
    /// The three effects are created once and kept; hiding them here stops them showing after the
    /// window is deactivated, and the Show methods reactivate and replay them.
    /// </summary>
    public override void OnDeactive()
    {
        base.OnDeactive();
        if (PowerUpEffect != null)
        {
            PowerUpEffect.gameObject.SetActive(false);
        }
        if (RefineEffect != null)
        {
            RefineEffect.gameObject.SetActive(false);
        }
        if (FCEffect != null)
        {
            FCEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each open queues profession 5 for OnActive and starts on the power-up page. A null args
    /// array shows the window full size with its background and close button; any args array
    /// shrinks it to 0.85 and hides both.
    /// </summary>
    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        JumpProfession = 5;
        CurPage = PageStates.PowerUp;
        if (args == null)
        {
            BackGrounds.SetActive(true);
            CloseBtn.SetActive(true);
            this.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            BackGrounds.SetActive(false);
            CloseBtn.SetActive(false);
            this.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if (SceneMapManager.GetSceneType() != SceneType.MainCity)
        {
            return;
        }
    }

    private void checkGuide()
    {
        if (Singleton<LevelManager>.Instance.GetMaxLevel() == 3)
        {
            Singleton<NewGuideManager>.Instance.Check(6, 0f, 1);
        }
    }

    /// <summary>
    /// Ignored while the window is inactive, and ignored when the same profession is centred again,
    /// so repeated centring does not rebuild the model or relabel the page.
    /// </summary>
    private void CenterOnHead(int Profession)
    {
        if(Actived)
        {
            if (Profession != FocusProfession)
            {
                FocusProfession = Profession;
                Equipment equip = ItemDataManager.Instance.GetCharacterEquip(Profession, EquipmentPart.Weapon);
                CheckEquipsRedPoint();
                ShowWeaponAttrs(equip.ItemID, Profession, CurPage);
            }
        }
    }

    /// <summary>
    /// Blanks all four labels of one attribute row, leaving the row visible but empty.
    /// </summary>
    private void SetAttrDisable(int count)
    {
        CurAttrName[count].text = string.Empty;
        NextAttrName[count].text = string.Empty;
        CurAttrValue[count].text = string.Empty;
        NextAttrValue[count].text = string.Empty;
    }

    /// <summary>
    /// Draws the power-up page for the given weapon. It decides between three states (fully maxed,
    /// blocked by the hero's level, or upgradable), works out the cost and ButtonState, then fills
    /// the attribute rows with current and next values.
    /// </summary>
    private void PowerUpPageInit(Equipment equip, int Profession)
    {
        WeaponLevelLabel.gameObject.SetActive(true);
        WeaponRefineLevelLabel.gameObject.SetActive(false);
        // Swaps the last character of each tab sprite name: the active tab ends in "n" and the
        // inactive one in "p". A name ending in "p" therefore becomes the same name ending in "n".
        // The names must be at least one character long.
        PowerUpPageSprite.spriteName = PowerUpPageSprite.spriteName.Substring(0, PowerUpPageSprite.spriteName.Length - 1) + "n";
        RefinePageSprite.spriteName = RefinePageSprite.spriteName.Substring(0, RefinePageSprite.spriteName.Length - 1) + "p";
        RefineMaterial.SetActive(false);
        PreviewItems.SetActive(false);
        EquipAttrs attrs = CommonMethodMgr.GetEquipAttrs(equip);
        Hero hero = Player.Instance.GetSpecificHero(Profession);
        // Fully maxed only when the power-up level is at MaxLevel and there is no NextID item. At
        // MaxLevel with a nonzero NextID the button stays available, and the attribute code below
        // takes the next values from the NextID item row.
        if (equip.PowerUpLevel == equip.MaxLevel && equip.NextID == 0)
        {
            PowerUpButton.SetActive(false);
            NotEnoughLevelLabel.gameObject.SetActive(false);
            MaxLevelLabel.SetActive(true);
            CurLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel).ToString();
            NextLevelLabel.text = CurLevelLabel.text;
        }
        else if (hero.CharacterAttribute.GetValue(3) <= equip.PowerUpLevel && hero.CharacterAttribute.GetValue(4) == 1)
        {
            NotEnoughLevelLabel.gameObject.SetActive(true);
            PowerUpButton.SetActive(false);
            MaxLevelLabel.SetActive(false);
            string nestr = Localization.Get("NotEnoughLevel");
            NotEnoughLevelLabel.text = nestr.Replace("{0}", (equip.PowerUpLevel + 1).ToString());
            CurLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel).ToString();
            NextLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel + 1).ToString();
        }
        else
        {
            PowerUpButton.SetActive(true);
            NotEnoughLevelLabel.gameObject.SetActive(false);
            MaxLevelLabel.SetActive(false);
            CurLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel).ToString();
            NextLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel + 1).ToString();
            // The cost row is keyed by the level being reached, not the current one. Its type
            // picks the currency: 1 is gold, and any other value is treated as the second
            // currency.
            WeaponpowerupTable powerUpTable = (WeaponpowerupTable)TableManager.GetTableData((int)TableID.WeaponpowerupTableID, equip.PowerUpLevel + 1);
            if (powerUpTable.type == 1)
            {
                GoldSprite.spriteName = "commmon_img_gold";
                int goldNum = ItemDataManager.Instance.GetPlayerMoneyNum(powerUpTable.type);
                GoldNumLabel.text = powerUpTable.num.ToString();
                PowerUpLabel.text = Localization.Get("PowerUp");
                if (goldNum >= powerUpTable.num)
                {
                    ButtonState = ButtonStates.Normal;
                }
                else
                {
                    ButtonState = ButtonStates.NotEnoughGold;
                }
            }
            else
            {
                GoldSprite.spriteName = "commmon_img_zuan";
                int zuanNum = ItemDataManager.Instance.GetPlayerMoneyNum(powerUpTable.type);
                GoldNumLabel.text = powerUpTable.num.ToString();
                PowerUpLabel.text = Localization.Get("PowerUp");
                if (zuanNum >= powerUpTable.num)
                {
                    ButtonState = ButtonStates.Normal;
                }
                else
                {
                    ButtonState = ButtonStates.NotEnoughZuan;
                }
            }
            // Still OR-ed on in this branch because the branch above catches this comparison only
            // when attribute 4 equals 1.
            if (hero.CharacterAttribute.GetValue(3) <= equip.PowerUpLevel)
            {
                ButtonState = ButtonState | ButtonStates.NotEnoughCharLevel;
            }
            // Attribute 4 of 0 adds NotActived. UpdateButton and ButtonsClick test this flag
            // first, so the button becomes a buy-hero button whatever the cost check found.
            if (hero.CharacterAttribute.GetValue(4) == 0)
            {
                ButtonState = ButtonState | ButtonStates.NotActived;
            }
        }
        
        
        // Must come after every ButtonState assignment in the branches above. In the maxed and
        // level-blocked branches the button is hidden, and ButtonState keeps its value from the
        // previous refresh.
        UpdateButton();

        // i is the next row to fill, counting down from the top. max is how many rows remain
        // usable: each missing attribute blanks the last usable row and shrinks max. With 3 rows
        // and no defense, attack fills row 0, row 2 is blanked and max becomes 2, and HP fills row
        // 1.
        int i = 0, max = CurAttrName.Count;
        EquipTable table = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, equip.ItemID);
        if (attrs.Attack > 0)
        {
            CurAttrName[i].text = Localization.Get("Attack");
            NextAttrName[i].text = Localization.Get("Attack");
            // Stored values are shown divided by 10 with integer division. An attack of 1234
            // displays as "+123".
            CurAttrValue[i].text = "+" + (attrs.Attack / 10).ToString();
            // Below MaxLevel the next value adds one step of addAtt from this item's EquipTable
            // row. At MaxLevel with a NextID it shows the next item's base + add. Fully maxed
            // repeats the current text.
            if (equip.PowerUpLevel < equip.MaxLevel)
            {
                NextAttrValue[i].text = "+" + ((attrs.Attack + table.addAtt) / 10).ToString();
            }
            else if(equip.PowerUpLevel == equip.MaxLevel)
            {
                Debug.Log("equip.NextID:" + equip.NextID);
                if (equip.NextID != 0)
                {
                    EquipTable ntable = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID);
                    NextAttrValue[i].text = "+" + ((ntable.baseAtt + ntable.addAtt) / 10).ToString();
                }
                else
                {
                    NextAttrValue[i].text = CurAttrValue[i].text;
                }
            }
            i++;
        }
        else
        {
            SetAttrDisable(max - 1);
            max--;
        }

        if (attrs.Defense > 0)
        {
            CurAttrName[i].text = Localization.Get("Defense");
            NextAttrName[i].text = Localization.Get("Defense");
            CurAttrValue[i].text = "+" + (attrs.Defense / 10).ToString();
            if (equip.PowerUpLevel < equip.MaxLevel)
            {
                NextAttrValue[i].text = "+" + ((attrs.Defense + table.addDef) / 10).ToString();
            }
            else if (equip.PowerUpLevel == equip.MaxLevel)
            {
                if (equip.NextID != 0)
                {
                    EquipTable ntable = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID);
                    NextAttrValue[i].text = "+" + ((ntable.baseDef + ntable.addDef) / 10).ToString();
                }
                else
                {
                    NextAttrValue[i].text = CurAttrValue[i].text;
                }
            }
            i++;
        }
        else
        {
            SetAttrDisable(max - 1);
            max--;
        }

        if (attrs.Hp > 0)
        {
            CurAttrName[i].text = Localization.Get("HP");
            NextAttrName[i].text = Localization.Get("HP");
            CurAttrValue[i].text = "+" + (attrs.Hp / 10).ToString();
            if (equip.PowerUpLevel < equip.MaxLevel)
            {
                NextAttrValue[i].text = "+" + ((attrs.Hp + table.addHp) / 10).ToString();
            }
            else if (equip.PowerUpLevel == equip.MaxLevel)
            {
                if (equip.NextID != 0)
                {
                    EquipTable ntable = (EquipTable)TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID);
                    NextAttrValue[i].text = "+" + ((ntable.baseHp + ntable.addHp) / 10).ToString();
                }
                else
                {
                    NextAttrValue[i].text = CurAttrValue[i].text;
                }
            }
            i++;
        }
        else
        {
            SetAttrDisable(max - 1);
        }
        // Shows attack rounded down to a multiple of 10; for example, 1234 gives 1230.
        FCLabel.text = ((attrs.Attack / 10) * 10).ToString();
    }

    /// <summary>
    /// Draws the refine page. Refine data is keyed per profession and refine level, while the cost
    /// table is keyed by refine level alone. The material count adds its own flag to ButtonState.
    /// </summary>
    private void RefinePageInit(Equipment equip, int Profession)
    {
        WeaponLevelLabel.gameObject.SetActive(false);
        NotEnoughLevelLabel.gameObject.SetActive(false);
        WeaponRefineLevelLabel.gameObject.SetActive(true);
        PowerUpPageSprite.spriteName = PowerUpPageSprite.spriteName.Substring(0, PowerUpPageSprite.spriteName.Length - 1) + "p";
        RefinePageSprite.spriteName = RefinePageSprite.spriteName.Substring(0, RefinePageSprite.spriteName.Length - 1) + "n";
        RefineMaterial.SetActive(true);
        PreviewItems.SetActive(true);
        // Each redraw of this page leaves preview mode, with the level strip hidden and the
        // Preview button showing instead of Return.
        PreviewLevels.SetActive(false);
        PreviewButton.SetActive(true);
        ReturnButton.SetActive(false);
        // Refine rows are keyed as profession * 100 + refine level. Profession 3 at refine level 7
        // reads row 307, and the next level's row is 308.
        int refineid = Profession * 100 + equip.RefineLevel;
        WeaponrefineTable curTable = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid);
        // At max refine the material box is hidden again after being shown above, and both level
        // labels show the current level.
        if (curTable.isMaxLevel == 1)
        {
            PowerUpButton.SetActive(false);
            MaxLevelLabel.SetActive(true);
            RefineMaterial.SetActive(false);
            CurLevelLabel.text = Localization.Get("RefineLv") + equip.RefineLevel.ToString();
            NextLevelLabel.text = CurLevelLabel.text;
        }
        else
        {
            PowerUpButton.SetActive(true);
            MaxLevelLabel.SetActive(false);
            CurLevelLabel.text = Localization.Get("RefineLv") + equip.RefineLevel.ToString();
            NextLevelLabel.text = Localization.Get("RefineLv") + (equip.RefineLevel + 1).ToString();
            // The cost for reaching refine level + 1 is shared by all professions. Type 1 is gold,
            // and any other type is shown as the second currency.
            WeaponrefinecostTable nextTable = (WeaponrefinecostTable)TableManager.GetTableData((int)TableID.WeaponrefinecostTableID, equip.RefineLevel + 1);
            if (nextTable.type == 1)
            {
                GoldSprite.spriteName = "commmon_img_gold";
                int goldNum = ItemDataManager.Instance.GetPlayerMoneyNum(nextTable.type);
                GoldNumLabel.text = nextTable.num.ToString();
                PowerUpLabel.text = Localization.Get("Refine");
                if (goldNum >= nextTable.num)
                {
                    ButtonState = ButtonStates.Normal;
                }
                else
                {
                    ButtonState = ButtonStates.NotEnoughGold;
                }
            }
            else
            {
                GoldSprite.spriteName = "commmon_img_zuan";
                int zuanNum = ItemDataManager.Instance.GetPlayerMoneyNum(nextTable.type);
                GoldNumLabel.text = nextTable.num.ToString();
                PowerUpLabel.text = Localization.Get("Refine");
                if (zuanNum >= nextTable.num)
                {
                    ButtonState = ButtonStates.Normal;
                }
                else
                {
                    ButtonState = ButtonStates.NotEnoughZuan;
                }
            }

            // A null item means the player owns none. The label then shows "0/need", for example
            // "0/5", and the material flag is set as if the count were 0.
            CommonItem item = ItemDataManager.Instance.GetItemFromID(nextTable.itemID);
            if (item == null)
            {
                MaterialNumLabel.text = "0/" + nextTable.itemNum.ToString();
            }
            else
            {
                MaterialNumLabel.text = item.ItemCount.ToString() + "/" + nextTable.itemNum.ToString();
            }
            if (item == null || item.ItemCount < nextTable.itemNum)
            {
                ButtonState = ButtonState | ButtonStates.NotEnoughMaterial;
            }
            Hero hero = Player.Instance.GetSpecificHero(Profession);
            if (hero.CharacterAttribute.GetValue(4) == 0)
            {
                ButtonState = ButtonState | ButtonStates.NotActived;
            }
        }
        UpdateButton();
        // Reads the next level's row for the preview value. If that row is missing, the next value
        // repeats the current one instead of being left stale.
        WeaponrefineTable nextTable2 = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid + 1);
        CurAttrName[0].text = Localization.Get("Attack");
        NextAttrName[0].text = Localization.Get("Attack");
        // Refine shows only one attribute row: the attack bonus of the current refine row, divided
        // by 10.
        CurAttrValue[0].text = "+" + (curTable.addAtt / 10).ToString();
        if (curTable.isMaxLevel == 1 || nextTable2 == null)
        {
            NextAttrValue[0].text = CurAttrValue[0].text;
        }
        else
        {    
            NextAttrValue[0].text = "+" + (nextTable2.addAtt / 10).ToString();
        }
        FCLabel.text = ((curTable.addAtt / 10) * 10).ToString();
    }

    /// <summary>
    /// Central refresh for one weapon and profession. It closes an open refine preview, rebuilds or
    /// re-effects the 3D model as needed, updates the header labels and CurPage/CurEquipID, and
    /// then delegates to the page builder. Returns with nothing changed when the equipment id is
    /// not found.
    /// </summary>
    private void ShowWeaponAttrs(int Equipid,int Profession, PageStates PageState)
    {
        Equipment equip = ItemDataManager.Instance.GetEquipFromID(Equipid);
        if (equip == null)
        {
            return;
        }
        int refineid = Profession * 100 + equip.RefineLevel;
        WeaponrefineTable curTable = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid);
        // Clicking Return restores the model's real refine effect and resets the preview buttons
        // before the page is redrawn.
        if (CurPage == PageStates.Refine &&  ReturnButton.activeSelf)
        {
            ButtonsClick(ReturnButton);
        }
        // The model is rebuilt only when the resource id changes, so switching tabs or refreshing
        // after an upgrade keeps the existing model object.
        if(CurModelRes != equip.ModelResource)
        {
            if (WeaponObj != null)
            {
                GameObject.Destroy(WeaponObj);
            }
            Hero hero = Player.Instance.GetSpecificHero(Profession);
            // Updates the hero's own weapon equipment with the new model resource as well as
            // building the separate display model below.
            hero.AddOrUpdateEquipment(EquipmentPart.Weapon, equip.ModelResource);
            WeaponObj = EquipmentShow.CreateEquipmentShow(equip.ModelResource);
            // The display model is put on the "OutOfBlur" layer and parented under this window, so
            // destroying the window also destroys it.
            WeaponObj.layer = LayerMask.NameToLayer("OutOfBlur");
            WeaponObj.transform.parent = this.gameObject.transform;
            SetWeaponTransform(Profession, WeaponObj);
            WeaponObj.SetActive(true);
            CurModelRes = equip.ModelResource;
            EquipmentShow show = WeaponObj.GetComponent<EquipmentShow>();
            show.AddPartEffect(curTable.effect, "WpPt1");
            // Records the effect just attached, so the block below does not treat a freshly built
            // model as needing an effect swap.
            if (!HeroWeaponEffects.ContainsKey(Profession))
            {
                HeroWeaponEffects.Add(Profession, curTable.effect);
            }
            else
            {
                HeroWeaponEffects[Profession] = curTable.effect;
            }
        }

        // Runs when the model was kept but the refine effect id has changed. The old effect is
        // removed from the hero's weapon part, and the new one is added to the display model and
        // the hero. Heroes with JobID 5 also get the same change on the "_vice" weapon part.
        if (curTable != null && curTable.effect > 0 && HeroWeaponEffects.ContainsKey(Profession) && HeroWeaponEffects[Profession] != curTable.effect)
        {
            EquipmentShow show = WeaponObj.GetComponent<EquipmentShow>();
            Hero hero = Player.Instance.GetSpecificHero(Profession);
            hero.RemovePartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], HeroWeaponEffects[Profession]);
            if (hero.JobID == 5)
            {
                hero.RemovePartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon] + "_vice", HeroWeaponEffects[Profession]);
            }
            show.AddPartEffect(curTable.effect, "WpPt1");
            hero.AddPartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon], curTable.effect, "WpPt1");
            if (hero.JobID == 5)
            {
                hero.AddPartEffect(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon] + "_vice", curTable.effect, "WpPt1");
            }
            HeroWeaponEffects[Profession] = curTable.effect;
        }

        // Set only after the checks above, so the preview check at the top still sees the page
        // that was showing before this call.
        CurPage = PageState;
        CurEquipID = Equipid;
        WeaponNameLabel.text = equip.ItemName;
        // The name label's gradient and outline use the first three colours returned for this
        // equipment id.
        List<Color> color = CommonMethodMgr.GetEquipColor(Equipid);
        WeaponNameLabel.gradientTop = color[0];
        WeaponNameLabel.gradientBottom = color[1];
        WeaponNameLabel.effectColor = color[2];
        WeaponLevelLabel.text = "+" + (equip.PowerUpLevel).ToString();
        WeaponColorSprite.spriteName = "equip_level_mark_0" + equip.Color.ToString();
        WeaponRefineLevelLabel.text = Localization.Get("Refine") + (equip.RefineLevel).ToString() + Localization.Get("Level");
		WeaponFCLabel.text = Localization.Get("FC") + CommonMethodMgr.GetWeaponFC(Equipid, Profession);
        WeaponDetailLabel.text = equip.ItemDescription;
        WeaponFrame.spriteName = CommonMethodMgr.GetItemFrameFromColor(equip.Color);
        WeaponIcon.spriteName = equip.Icon.ToString();
        if (PageState == PageStates.PowerUp)
        {
            PowerUpPageInit(equip,Profession);
        }
        else
        {
            RefinePageInit(equip,Profession);
        }
    }

    /// <summary>
    /// Turns ButtonState into visible button styling. It resets colours to white first, so red
    /// highlights from a previous state do not persist across refreshes.
    /// </summary>
    private void UpdateButton()
    {
        ButtonMaskSprite.SetActive(false);

        GoldNumLabel.color = Color.white;
        MaterialNumLabel.color = Color.white;
        if ((ButtonState & ButtonStates.NotEnoughMaterial) == ButtonStates.NotEnoughMaterial)
        {
            MaterialNumLabel.color = Color.red;
        }

        // An inactive hero overrides the upgrade display: the button shows the hero's price from
        // the RoleskillTable row for FocusProfession, and the early return skips the
        // currency-shortage colouring below. Type 2 uses the second currency icon, 1 gold and 3
        // another icon; other types keep the previous icon.
        if ((ButtonState & ButtonStates.NotActived) == ButtonStates.NotActived)
        {
            RoleskillTable table = (RoleskillTable)TableManager.GetTableData((int)TableID.RoleskillTableID, FocusProfession);
            if (table.buyCurrencyNum > ItemDataManager.Instance.GetPlayerMoneyNum(table.buyCurrencyType))
            {
                GoldNumLabel.color = Color.red;
            }
            else
            {
                GoldNumLabel.color = Color.white;
            }
            GoldNumLabel.text = table.buyCurrencyNum.ToString();
            PowerUpLabel.text = Localization.Get("Buy");
            switch (table.buyCurrencyType)
            {
                case 2:
                    GoldSprite.spriteName = "commmon_img_zuan";
                    break;
                case 1:
                    GoldSprite.spriteName = "commmon_img_gold";
                    break;
                case 3:
                    GoldSprite.spriteName = "common_img_01_rmb";
                    break;
            }
            return;
        }

        // Shortage of either currency turns the cost red.
        if ((ButtonState & ButtonStates.NotEnoughGold) == ButtonStates.NotEnoughGold || (ButtonState & ButtonStates.NotEnoughZuan) == ButtonStates.NotEnoughZuan)
        {
            GoldNumLabel.color = Color.red;
        }
    }

    /// <summary>
    /// Lazily creates the shared effect on first use; later calls reactivate and restart the same
    /// instance rather than creating another.
    /// </summary>
    private void ShowFCUpEffect()
    {
        if (FCEffect == null)
        {
            FCEffect = Effect.CreateEffect(8026041, new Vector3(-50f, -138f, 0f), CommonMethodMgr.UIScaleFit, new Vector3(0f, 0f, 0f), this.gameObject);
        }
        else
        {
            FCEffect.gameObject.SetActive(true);
            FCEffect.ResetPlay();
        }
    }

    /// <summary>
    /// Passed to WeaponPowerUp as its completion callback; the parameters come from that call, and
    /// the parameter named CurEquipID hides the field. After the sound and effects it redraws the
    /// power-up page with the upgraded data.
    /// </summary>
    private void ShowPowerUpPage(int CurEquipID, int Profession)
    {
        AudioManager.PlaySound(AudioEnum.Weapon_Upgrade, this.transform, 1f);
        if (PowerUpEffect == null)
        {
            PowerUpEffect = Effect.CreateEffect(8026022, new Vector3(-255f, -105f, 0f), CommonMethodMgr.UIScaleFit, new Vector3(0f, 0f, 0f), this.gameObject);
        }
        else
        {
            PowerUpEffect.gameObject.SetActive(true);
            PowerUpEffect.ResetPlay();
        }
        ShowFCUpEffect();
        CheckEquipsRedPoint();
        ShowWeaponAttrs(CurEquipID, Profession, PageStates.PowerUp);
    }

    /// <summary>
    /// Refine counterpart of ShowPowerUpPage: it plays the refine sound and effect and redraws on
    /// the refine page, and ShowWeaponAttrs may swap the weapon effect there if the new refine row
    /// changes it.
    /// </summary>
    private void ShowRefinePage(int CurEquipID, int Profession)
    {
        AudioManager.PlaySound(AudioEnum.Weapon_Refine, this.transform, 1f);
        if (RefineEffect == null)
        {
            RefineEffect = Effect.CreateEffect(8026024, new Vector3(-255f, 0f, 0f), CommonMethodMgr.UIScaleFit, new Vector3(0f, 0f, 0f), this.gameObject);
        }
        else
        {
            RefineEffect.gameObject.SetActive(true);
            RefineEffect.ResetPlay();
        }
        ShowFCUpEffect();
        CheckEquipsRedPoint();
        ShowWeaponAttrs(CurEquipID, Profession, PageStates.Refine);
    }

    /// <summary>
    /// The clicked level object's name is parsed as its index, so every entry in Levels must be
    /// named with its own position in the list; a non-numeric name makes int.Parse throw. Clicking
    /// the selected level again does nothing.
    /// </summary>
    private void LevelsClick(GameObject obj)
    {
        int nLevel = int.Parse(obj.name);
        if (nLevel != CurPreviwLevel)
        {
            // Restores the previously selected level to its "p" sprite and the inactive profession
            // icon before the new level gets the "n" sprite and the active icon.
            if (CurPreviwLevel >= 0)
            {
                LevelSprites[CurPreviwLevel].spriteName = LevelSprites[CurPreviwLevel].spriteName.Substring(0, LevelSprites[CurPreviwLevel].spriteName.Length - 1) + "p";
                LevelProSprites[CurPreviwLevel].spriteName = GetEffectSprite(FocusProfession, 0);
            }
            CurPreviwLevel = nLevel;
            LevelSprites[CurPreviwLevel].spriteName = LevelSprites[CurPreviwLevel].spriteName.Substring(0, LevelSprites[CurPreviwLevel].spriteName.Length - 1) + "n";
            LevelProSprites[CurPreviwLevel].spriteName = GetEffectSprite(FocusProfession, 1);
            // Preview rows use profession * 100 + level index * 10. Profession 2 previewing level
            // index 1 reads row 210, which is a row of the same refine table that RefinePageInit
            // reads.
            int refineid = FocusProfession * 100 + CurPreviwLevel * 10; ;
            WeaponrefineTable curTable = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid);
            // Only changes the display model's effect, not the hero's, so Return can put back the
            // real effect afterwards.
            if (curTable != null && curTable.effect >= 0)
            {
                EquipmentShow show = WeaponObj.GetComponent<EquipmentShow>();
                show.AddPartEffect(curTable.effect, "WpPt1");
            }
        }
    }

    private void MaterialPress(GameObject obj, bool state)
    {
        MaterialTips.SetActive(state);
    }

    /// <summary>
    /// One handler for all buttons, chosen by comparing the clicked object's hash code with each
    /// field's. The action button checks flags in a fixed order: hero purchase, gold shortage,
    /// second-currency shortage, material shortage, then the upgrade request for the current page.
    /// </summary>
    private void ButtonsClick(GameObject obj)
    {
        int code = obj.GetHashCode();
        if (code == PowerUpButton.GetHashCode())
        {
            if ((ButtonState & ButtonStates.NotActived) == ButtonStates.NotActived)
            {
                RoleskillTable table = (RoleskillTable)TableManager.GetTableData((int)TableID.RoleskillTableID, FocusProfession);
                Singleton<SDKManager>.Instance.PayWay = "arm";
                // Spends the hero price, and acts only if UseCoin reports success. After
                // activation, JumpProfession makes the next OnActive recentre on this hero, and
                // window 14 is opened with the profession.
                if (CommonMethodMgr.UseCoin((MoneyType)table.buyCurrencyType, table.buyCurrencyNum))
                {
                    Player.Instance.UpdateCharacterActive(FocusProfession);
                    JumpProfession = FocusProfession;
					Singleton<SDKManager>.Instance.DoHeroEvent(FocusProfession);
                    WindowManager.OpenWindow(14, new object[] { FocusProfession });
                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.HEROS[FocusProfession], 1);
                    Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, table.buyCurrencyNum, Singleton<SDKManager>.Instance.BuyWay);
                }
            }
            else if ((ButtonState & ButtonStates.NotEnoughGold) == ButtonStates.NotEnoughGold)
            {
                // ShowPopup picks the route: either window 12 opened with the currency type, or
                // the SDK purchase call directly.
                if (Singleton<SDKManager>.Instance.ShowPopup())
                {
                    Singleton<SDKManager>.Instance.PayWay = "arm";
                    WindowManager.OpenWindow(12, new object[] { MoneyType.Gold });
                }
                else
                {
                    Singleton<SDKManager>.Instance.BuyGoldMoney();
                }
            }
            else if ((ButtonState & ButtonStates.NotEnoughZuan) == ButtonStates.NotEnoughZuan)
            {
                if (Singleton<SDKManager>.Instance.ShowPopup())
                {
                    Singleton<SDKManager>.Instance.PayWay = "arm";
                    WindowManager.OpenWindow(12, new object[] { MoneyType.Zuan });
                }
                else
                {
                    Singleton<SDKManager>.Instance.BuyDiamodMoney();
                }
            }
            else if ((ButtonState & ButtonStates.NotEnoughMaterial) == ButtonStates.NotEnoughMaterial)
            {
                // Builds a purchase popup from ItemgetTable row 1043610. Its Ok button passes that
                // same row to BuyMaterialCallback, and the tip text puts the row's itemNum into
                // {0}.
                ItemgetTable table = (ItemgetTable)TableManager.GetTableData((int)TableID.ItemgetTableID, 1043610);
                PopupWindow window = PopupWindow.Open();
                window.setTile(Localization.Get("NotEnoughMaterial"));
                window.setContext(Localization.Get("Weapon_NotEnoughMaterial"));
                window.setTip(Localization.Get("Weapon_NotEnoughMaterialTips").Replace("{0}", table.itemNum.ToString()));
                window.setCancelLabel(Localization.Get("Cancel"));
                window.setOkLabel(string.Format(Localization.Get("Buy_Num"), table.currencyNum));
                window.setOkCallBack(BuyMaterialCallback, table);
                window.setOkIcon(CommonMethodMgr.GetMoneyIcon(CommonMethodMgr.GetMoneyTypeFromType(table.currencyType)));
            }
            else if ((ButtonState & ButtonStates.Normal) == ButtonStates.Normal)
            {
                if (CurPage == PageStates.PowerUp)
                {
                    ItemDataManager.Instance.WeaponPowerUp(CurEquipID, FocusProfession, ShowPowerUpPage);
					Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_ARM_STRENG);
                }
                else
                {
                    ItemDataManager.Instance.WeaponRefine(CurEquipID, FocusProfession, ShowRefinePage);
					Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_ARM_REFINE);
                }
            }
        }
        else if (code == PowerUpPage.GetHashCode())
        {
            // Tab clicks redraw only when switching to the other page, reusing the current
            // equipment and profession.
            if (CurPage != PageStates.PowerUp)
            {
                ShowWeaponAttrs(CurEquipID, FocusProfession, PageStates.PowerUp);
            }
        }
        else if (code == RefinePage.GetHashCode())
        {
            if (CurPage != PageStates.Refine)
            {
                ShowWeaponAttrs(CurEquipID, FocusProfession, PageStates.Refine);
            }
        }
        else if (code == PreviewButton.GetHashCode())
        {
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_ARM_PREVIEW);
            // Opens refine preview mode. All level icons are reset to inactive, then the level at
            // the current refine row's effectLevel is selected through LevelsClick, so effectLevel
            // must be a valid index into Levels.
            Equipment equip = ItemDataManager.Instance.GetEquipFromID(CurEquipID);
            int refineid = FocusProfession * 100 + equip.RefineLevel;
            WeaponrefineTable curTable = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid);
            int i = 0, max = Levels.Count;
            for (; i < max; i++)
            {
                LevelProSprites[i].spriteName = GetEffectSprite(FocusProfession, 0);
            }
            LevelsClick(Levels[curTable.effectLevel]);
            PreviewLevels.SetActive(true);
            ReturnButton.SetActive(true);
            PreviewButton.SetActive(false);
        }
        else if (code == ReturnButton.GetHashCode())
        {
            PreviewLevels.SetActive(false);
            ReturnButton.SetActive(false);
            PreviewButton.SetActive(true);
            // Leaves preview mode and puts the effect of the equipment's actual refine level back
            // on the display model, replacing whatever preview effect was shown.
            Equipment equip = ItemDataManager.Instance.GetEquipFromID(CurEquipID);
            int refineid = FocusProfession * 100 + equip.RefineLevel;
            WeaponrefineTable curTable = (WeaponrefineTable)TableManager.GetTableData((int)TableID.WeaponrefineTableID, refineid);
            if (curTable != null && curTable.effect >= 0)
            {
                EquipmentShow show = WeaponObj.GetComponent<EquipmentShow>();
                show.AddPartEffect(curTable.effect, "WpPt1");
            }
        }
    }

    /// <summary>
    /// Ok callback of the material popup; its argument is the ItemgetTable row given to
    /// setOkCallBack. Gold or second-currency purchases grant itemNum + itemPresentNum only after
    /// UseCoin succeeds. The RMB type grants the items directly here, and any other type does
    /// nothing.
    /// </summary>
    private void BuyMaterialCallback(object table)
    {
        ItemgetTable ntable = (ItemgetTable)table;
        MoneyType type = (MoneyType)ntable.currencyType;
        if (type == MoneyType.Gold || type == MoneyType.Zuan)
        {
            Singleton<SDKManager>.Instance.PayWay = "arm";
            if (CommonMethodMgr.UseCoin((MoneyType)ntable.currencyType, ntable.currencyNum))
            {
                ItemDataManager.Instance.AddAllItemByID(ntable.itemID, ntable.itemNum + ntable.itemPresentNum);
                CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, ntable.itemID, ntable.itemNum + ntable.itemPresentNum);
                SDKManager.Takes.Clear();
                SDKManager.Takes.Add(AnalyticsEvent.ITEMS[ntable.itemID], ntable.itemNum + ntable.itemPresentNum);
                Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, ntable.currencyNum, Singleton<SDKManager>.Instance.BuyWay);
            }
        }
        else if (type == MoneyType.RMB)
        {
            ItemDataManager.Instance.AddAllItemByID(ntable.itemID, ntable.itemNum + ntable.itemPresentNum);
            CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, ntable.itemID, ntable.itemNum + ntable.itemPresentNum);
        }
    }

    /// <summary>
    /// Maps professions 1–5 to their level-strip icon: a positive Actived picks the "_01" variant
    /// and 0 or less the "_02" variant. Any other profession returns an empty sprite name.
    /// </summary>
    private string GetEffectSprite(int Profession, int Actived)
    {
        string strrl = string.Empty;
        switch (Profession)
        {
            case 1:
                if (Actived > 0)
                {
                    strrl = "weapon_icon_jin_01";
                }
                else
                {
                    strrl = "weapon_icon_jin_02";
                }
                break;
            case 2:
                if (Actived > 0)
                {
                    strrl = "weapon_icon_tu_01";
                }
                else
                {
                    strrl = "weapon_icon_tu_02";
                }
                break;
            case 3:
                if (Actived > 0)
                {
                    strrl = "weapon_icon_huo_01";
                }
                else
                {
                    strrl = "weapon_icon_huo_02";
                }
                break;
            case 4:
                if (Actived > 0)
                {
                    strrl = "weapon_icon_shui_01";
                }
                else
                {
                    strrl = "weapon_icon_shui_02";
                }
                break;
            case 5:
                if (Actived > 0)
                {
                    strrl = "weapon_icon_mu_01";
                }
                else
                {
                    strrl = "weapon_icon_mu_02";
                }
                break;
        }
        return strrl;
    }

    /// <summary>
    /// Fixed placement, rotation and scale of the display model for each profession 1–5. Any other
    /// profession leaves the transform as it was after parenting.
    /// </summary>
    private void SetWeaponTransform(int profession, GameObject weapon)
    {
        switch (profession)
        {
            case 1:
                weapon.transform.localPosition = new Vector3(-300.0f, 100.0f, -250.0f);
                weapon.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, -45.0f);
                weapon.transform.localScale = new Vector3(180f, 180f, 180f);
                break;
            case 2:
                weapon.transform.localPosition = new Vector3(-185.2f, 8.6f, -286.5f);
                weapon.transform.localRotation = Quaternion.Euler(10.0f, -13.0f, -134.0f);
                weapon.transform.localScale = new Vector3(138.0f, 138.0f, 138.0f);
                break;
            case 3:
                weapon.transform.localPosition = new Vector3(-241.0f, -16.8f, -248.6f);
                weapon.transform.localRotation = Quaternion.Euler(1.4f, 178.0f, 90.0f);
                weapon.transform.localScale = new Vector3(221.0f, 221.0f, 221.0f);
                break;
            case 4:
                weapon.transform.localPosition = new Vector3(-260.9f, 35.1f, -224.2f);
                weapon.transform.localRotation = Quaternion.Euler(-2.3f, 24.4f, 106.0f);
                weapon.transform.localScale = new Vector3(207.0f, 207.0f, 207.0f);
                break;
            case 5:
                weapon.transform.localPosition = new Vector3(-227.8f, 71.6f, -200.6f);
                weapon.transform.localRotation = Quaternion.Euler(-17.2f, -156.0f, 8.7f);
                weapon.transform.localScale = new Vector3(276.0f, 276.0f, 276.0f);
                break;
        }
    }
}

/*
 * Runs the lose screen, whose four tabs open upgrade sub windows under ParentWindow one at a time.
 * The arrows step through the tabs in a loop, close leaves the battle, and ok tries to restart the
 * same level. curPage and curWin hold the selected tab button and its open window across
 * ButtonClick, ArrowClick and OpenWindow. A restart first checks energy and, for type 2 levels, an
 * entry item. When either falls short it opens a shop window or a purchase popup instead of
 * starting the battle.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePanelLose : MonoBehaviour {
	

	public WindowBase ParentWindow;

	public GameObject CloseBtn;

	public GameObject OkBtn;

	public GameObject CharacterBtn;

	public GameObject WeaponBtn;
	
	public GameObject SkillBtn;
	
	public GameObject EquipBtn;

    public GameObject RightArrow;
    public GameObject LeftArrow;

	GameObject curPage;
	WindowBase curWin;

    /// <summary>
    /// Values 0 to 3 are used directly as indexes into buttonSprites and buttonObjs, so this order
    /// must match the Add calls in Awake.
    /// </summary>
    enum Pages
    {
        Character=0,
        Weapon,
        Skill,
        Equip,
        
    }

    /// <summary>
    /// Both lists are filled in Awake in the order Character, Weapon, Skill, Equip, so the same
    /// index names the same tab in each.
    /// </summary>
    List<UISprite> buttonSprites;
    List<GameObject> buttonObjs;

    /// <summary>
    /// Set by RestartBattle when the entry item runs short, then read by buyEnergy for the currency
    /// type once the popup is confirmed.
    /// </summary>
    ShopitemTable itemShop;

    void Awake()
    {
        UIEventListener.Get(CloseBtn).onClick = ExitBattle;
        UIEventListener.Get(OkBtn).onClick = RestartBattle;

        UIEventListener.Get(CharacterBtn).onClick = ButtonClick;
        UIEventListener.Get(WeaponBtn).onClick = ButtonClick;
        UIEventListener.Get(SkillBtn).onClick = ButtonClick;
        UIEventListener.Get(EquipBtn).onClick = ButtonClick;

        UIEventListener.Get(RightArrow).onClick = ArrowClick;
        UIEventListener.Get(LeftArrow).onClick = ArrowClick;

        
        buttonSprites = new List<UISprite>();
        UISprite s = CharacterBtn.GetComponentInChildren<UISprite>();
        buttonSprites.Add(s);
        s = WeaponBtn.GetComponentInChildren<UISprite>();
        buttonSprites.Add(s);
        s = SkillBtn.GetComponentInChildren<UISprite>();
        buttonSprites.Add(s);
        s = EquipBtn.GetComponentInChildren<UISprite>();
        buttonSprites.Add(s);



        buttonObjs = new List<GameObject>();
        buttonObjs.Add(CharacterBtn);
        buttonObjs.Add(WeaponBtn);
        buttonObjs.Add(SkillBtn);
        buttonObjs.Add(EquipBtn);
        
        
    }

    public void Show()
    {
        // When the lose panel is not wanted, the battle is left at once; OkBtn is passed only as
        // the sender argument, which ExitBattle ignores.
        if (BattleManager.Instance.IsShowLosePanel())
        {
            gameObject.SetActive(true);
            BattleManager.Instance.ShowGift();
            // Clearing curPage means the ButtonClick below never returns early, so the Character
            // window always opens on Show.
            curPage = null;
            ButtonClick(CharacterBtn);
        }else
        {
            ExitBattle(OkBtn);
        }
    }

    void ButtonClick(GameObject obj)
    {
        // The clicked object is matched against each tab button by comparing GetHashCode values.
        int id=obj.GetHashCode();
        // Clicking the tab that is already selected does nothing, so its window is not closed and
        // reopened.
        if (curPage == obj)
        {
            return;
        }
        // The old tab's sprite goes back to its unselected form before the new tab is marked in
        // OpenWindow.
        if (curPage != null)
        {
            ChangeButtonSprite(buttonObjs.IndexOf(curPage), false);
        }
        

        if (id == CharacterBtn.GetHashCode())
        {
            curPage = CharacterBtn;
            OpenWindow(Pages.Character);
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_HERO_UP);
        }
        else if (id == WeaponBtn.GetHashCode())
        {
            curPage = WeaponBtn;
            OpenWindow(Pages.Weapon);
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_ARM_UP);
        }
        else if (id == SkillBtn.GetHashCode())
        {
            curPage = SkillBtn;
            OpenWindow(Pages.Skill);
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_SKILL_UP);
        }
        else if (id == EquipBtn.GetHashCode())
        {
            curPage = EquipBtn;
            OpenWindow(Pages.Equip);
            SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_EQUIP_UP);
        }
    }

    void ArrowClick(GameObject obj)
    {
        int id = obj.GetHashCode();
        // IndexOf gives -1 when no tab is selected. Right then gives 0, and left gives -2, which
        // is below 0 and wraps to 3.
        int index=buttonObjs.IndexOf(curPage);
        Debug.Log("index:" + index);
        if (id == RightArrow.GetHashCode())
        {
            // Wraps past the last tab: from Equip (3), right goes to Character (0).
            index = index + 1 > 3 ? 0 : (index + 1);
            ButtonClick(buttonObjs[index]);
        }
        else if (id == LeftArrow.GetHashCode())
        {
            index = index - 1 < 0 ? 3 : (index - 1);
            ButtonClick(buttonObjs[index]);
        }
    }

    void OpenWindow(Pages page)
    {
        

        // The previous sub window is closed first, so only one tab window exists at a time.
        if (curWin != null)
        {
            curWin.Close();
        }

        SDKManager.Instance.BuyWay = AnalyticsEvent.LV_FINISH_GUI;

        if (page == Pages.Character)
        {
            
            curWin=WindowManager.OpenSubWindow(3003, ParentWindow, 1);
        }
        else if (page == Pages.Weapon)
        {
            
            curWin=WindowManager.OpenSubWindow(3005, ParentWindow, 1);
        }
        else if (page == Pages.Skill)
        {
          
            curWin=WindowManager.OpenSubWindow(3004, ParentWindow, 1);
        }
        else if (page == Pages.Equip)
        {
            
            curWin=WindowManager.OpenSubWindow(3002, ParentWindow, 1);
        }


        Debug.Log("page:" + (int)page);
        // The Pages value doubles as the index of the tab sprite to mark as selected.
        ChangeButtonSprite((int)page, true);
        // The window is zeroed in its current parent first. Reparenting through the parent
        // property keeps its world position.
        curWin.transform.localPosition = Vector3.zero;
        curWin.transform.parent = transform;
    }


	void ExitBattle(GameObject go){
		AudioManager.PlaySound (AudioEnum.Button, transform, 1f);
        Player.Instance.IsAutoFight = false;
        Player.Instance.CloseAutoFight();
		BattleManager.Instance.ExitBattle ();
	}


	void RestartBattle(GameObject go){


        AudioManager.PlaySound(AudioEnum.Button, transform.parent, 1f);
		SDKManager.Instance.doClickEvent (AnalyticsEvent.CLICK_LEVEL_RESTART);

        Player.Instance.IsAutoFight = false;
        Player.Instance.CloseAutoFight();

        // These steps run before the cost checks, so they take effect even when a check below
        // returns early.
        BattleManager.Instance.ExitBattleWindow();

        LevelTable table = LevelManager.Instance.GetCurFightLevel();

        int energy=table.useEnergy;
        // Energy is checked only when the level costs some. For example, a cost of 6 with 5 Power
        // opens window 3010 and no battle starts.
        if (energy > 0)
        {
            int selfEnergy = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
            if (selfEnergy < energy)
            {
                SDKManager.Instance.PayWay = "battle";
                WindowBase back = WindowManager.OpenWindow(3010, null);
                // The window's panel draws from render queue 4000 upward, which puts it above
                // panels with lower queues.
                back.MainPanel.renderQueue = UIPanel.RenderQueue.StartAt;
                back.MainPanel.startingRenderQueue = 4000;
                return;
            }
        }

        // Type 2 levels also need useItemNum of the item useItem. A missing item or a lower count
        // leads to the shop table instead of a start.
        if (table.type == 2)
        { 
            CommonItem item = ItemDataManager.Instance.GetItemFromID(table.useItem);
            if (item==null||item.ItemCount<table.useItemNum)
            {
                TableDataDict itemTable = TableManager.GetTable((int)TableID.ShopitemTableID);
                // The loop does not stop at a match, so the last shop entry selling the item is
                // the one kept.
                foreach (KeyValuePair<int, TableBaseData> goodsPair in itemTable.TableDatas)
                {
                    ShopitemTable i = goodsPair.Value as ShopitemTable;
                    if (i.ItemID == table.useItem)
                    {
                        itemShop = i;
                    }
                }
                if (itemShop != null)
                {
                    PopupWindow pop = PopupWindow.Open();
                    pop.setTile(Localization.Get("Level_Start_MenPiao"));
                    pop.setContext(Localization.Get("Level_Start_MenPiao_Context"));
                    pop.setTip(Localization.Get("Level_Start_MenPiao_Tip"));
                    pop.setCancelLabel(Localization.Get("Cancel"));
                    pop.setOkLabel(string.Format(Localization.Get("Buy_Num"), itemShop.BuyCurrencyNum));
                    // The price is passed as the callback data; buyEnergy casts it back to int.
                    pop.setOkCallBack(buyEnergy, itemShop.BuyCurrencyNum);
                    pop.setCancelCallBack(cancelBuy, null);
                    pop.setOkIcon(CommonMethodMgr.GetMoneyIcon(CommonMethodMgr.GetMoneyTypeFromType(itemShop.BuyCurrencyType)));
                }
                // Returns whether or not a shop entry was found, so a short item never starts the
                // battle here.
                return;
            }
        }


        
        CommonMethodMgr.CheckBattleSequenceHero();

        // Reached only when both cost checks pass.
        LevelManager.Instance.StartBattle(table);
	}

    /// <summary>
    /// Spends the price in the shop entry's currency and, if that succeeds, adds exactly one entry
    /// item. It does not start the battle itself.
    /// </summary>
    void buyEnergy(object money)
    {
        SDKManager.Instance.PayWay = "battle";
        if (CommonMethodMgr.UseCoin((MoneyType)itemShop.BuyCurrencyType, (int)money))
        {
            ItemDataManager.Instance.AddItemByID(LevelManager.Instance.GetCurFightLevel().useItem, 1, true);
            LevelManager.Instance.ChangeHeadNum();
        }
    }
    void cancelBuy(object ob)
    {
    }

    /// <summary>
    /// Tab sprite names end in a state digit, 1 for normal and 2 for selected, and only that last
    /// character is replaced. For example, tab_hero1 becomes tab_hero2. The name must not be empty.
    /// </summary>
    void ChangeButtonSprite(int index,bool active)
    {

        if (active)
        {
            buttonSprites[index].spriteName = buttonSprites[index].spriteName.Substring(0, buttonSprites[index].spriteName.Length - 1) + "2";
        }
        else
        {
           buttonSprites[index].spriteName = buttonSprites[index].spriteName.Substring(0, buttonSprites[index].spriteName.Length - 1) + "1";
        }
    }

}

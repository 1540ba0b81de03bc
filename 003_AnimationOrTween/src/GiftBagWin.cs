/*
 * Shows one gift bag panel and runs its purchase. Awake builds a PanelView for each panel in
 * PlList by finding child objects by name, then fills six panels from the gift table, drop groups,
 * character and equipment data. OnOpen reads the gift type, auto-open flag and close callback from
 * its arguments and shows the matching panel. The buy button starts an SDK payment and listens for
 * message 800. On a successful payment buySuc grants the items, character and fashion, opens
 * window 13 with the rewards and closes. OnClose runs the callback and counts a dismissal for an
 * unbought, auto-opened bag.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class GiftBagWin : WindowBase 
{
    /// <summary>
    /// Child names itemFrame0 to itemFrame5 are probed on each panel; missing frames are skipped,
    /// so a panel's ItemViewList can hold fewer than six slots.
    /// </summary>
    private const int GIFT_MAX_NUM = 6;
    /// <summary>
    /// SetGiftType hides PlList[0] through PlList[5], so PlList needs at least six entries.
    /// </summary>
    private const int GIFT_PAGE_NUM = 6;

    /// <summary>
    /// Panel roots are indexed by (int)GiftType; WindowInit, initGiftContent and SetGiftType all
    /// rely on a list index equalling the enum value.
    /// </summary>
    public List<GameObject> PlList;
    public UIAtlas HeadAtlas;
    public UIAtlas ItemAtlas;

    private GiftType mGiftType;
    private Callback m_closeCb;
    private bool mIsAutoOpen;
    /// <summary>
    /// Keyed by PlList index, which is the same as the GiftType value.
    /// </summary>
    public Dictionary<int, PanelView> PanelDic = new Dictionary<int, PanelView>();

    public struct AttrView
    {
        public UILabel Attack;
        public UILabel Defence;
        public UILabel Hp;
    }

    public struct ItemView
    {
        public GameObject gameObject;
        public UILabel ItemName;
        public UISprite Frame;
        public UISprite Icon;
        public UILabel ItemNum;
    }

    /// <summary>
    /// PanelView and AttrView are value types, so each one is filled completely before
    /// PanelDic.Add. Later reads get a copy, which still works because the fields reference shared
    /// UI components.
    /// </summary>
    public struct PanelView
    {
        public List<ItemView> ItemViewList;
        public AttrView Attr;
        public UILabel Price;
        public UISprite costIcon;
        public UISprite yuanIcon;
        public UILabel Tips;
    }
      
    protected override void Awake()
    {
        base.Awake();
        WindowInit();
    }

    private void WindowInit()
    {
        for (int i = 0; i < PlList.Count; ++i)
        {
            PanelView panelView = new PanelView();
            panelView.ItemViewList = new List<ItemView>();

            //init item
            for (int j = 0; j < GIFT_MAX_NUM; ++j)
            {
                ItemView itemView = new ItemView();

                Transform itemFirstTrans = PlList[i].transform.FindChild("itemFrame" + j);
                if (itemFirstTrans != null)
                {
                    itemView.gameObject = itemFirstTrans.gameObject;
                    itemView.Frame = itemView.gameObject.GetComponent<UISprite>();
                    // The icon, name and count labels must be direct children of the frame;
                    // GetComponent is called without a null check.
                    itemView.Icon = itemView.Frame.transform.FindChild("itemIcon").GetComponent<UISprite>();
                    itemView.ItemName = itemView.Frame.transform.FindChild("itemName").GetComponent<UILabel>();
                    itemView.ItemNum = itemView.Frame.transform.FindChild("itemNum").GetComponent<UILabel>();
                    panelView.ItemViewList.Add(itemView);
                }
            }

            //init attr
            if(i == (int)GiftType.GrowUp || i == (int)GiftType.FiveGuard || i ==(int)GiftType.Supreme)
            {
                panelView.Attr = new AttrView();
                panelView.Attr.Attack = PlList[i].transform.FindChild("laAttack").GetComponent<UILabel>();
                panelView.Attr.Defence = PlList[i].transform.FindChild("laDefence").GetComponent<UILabel>();
                panelView.Attr.Hp = PlList[i].transform.FindChild("laHp").GetComponent<UILabel>();
            }

            //init price
            panelView.Tips = PlList[i].gameObject.transform.FindChild("priceTips").GetComponent<UILabel>(); 
            UIButton btnBuy = PlList[i].transform.FindChild("btnBuy").GetComponent<UIButton>();
            panelView.Price = btnBuy.gameObject.transform.FindChild("laPrice").GetComponent<UILabel>();
            panelView.costIcon = btnBuy.gameObject.transform.FindChild("costSpr").GetComponent<UISprite>();
            panelView.yuanIcon = btnBuy.gameObject.transform.FindChild("yuanSpr").GetComponent<UISprite>();
            // Dictionary.Add throws on a duplicate key; WindowInit runs once, from Awake.
            PanelDic.Add(i, panelView);
        }


        // All six panels are filled once at Awake rather than on each open, so they show the table
        // data as it was at that time.
        initGiftContent(GiftType.GrowUp);
        initGiftContent(GiftType.FiveGuard);
        initGiftContent(GiftType.Supreme);
        initGiftContent(GiftType.Activity);
        initGiftContent(GiftType.Super);
        initGiftContent(GiftType.Battle);
    }

    /// <summary>
    /// Fills a panel's slots in a fixed order: the character (if any), the first fashion piece (if
    /// any), then the drop group's items. index counts the slots already used.
    /// </summary>
    private void initGiftContent(GiftType type)
    {
        PanelView panelView = PanelDic[(int)type];
        // The gift table row id is the enum value plus one; buySuc reads the same row.
        GiftbagTable gt = TableManager.GetTableData((int)TableID.GiftbagTableID, (int)type + 1) as GiftbagTable;
        List<DropManager.DropItem> drops = DropManager.Instance.GetDrop(gt.DropGroupID);

        int index = 0;
        if (gt.characterID > 0)
        {
            RolepropertyTable rt = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, gt.characterID);
            panelView.ItemViewList[index].ItemName.text = rt.name;
            panelView.ItemViewList[index].ItemName.gameObject.SetActive(true);
            GameObject lvGo = panelView.ItemViewList[index].ItemNum.gameObject.transform.parent.FindChild("CharacterLv").gameObject;
            // The level text is written but the label stays hidden, as does the count label, so a
            // character slot shows only its head icon and name.
            lvGo.SetActive(false);
            lvGo.GetComponent<UILabel>().text = rt.lv + "级";
            panelView.ItemViewList[index].ItemNum.gameObject.SetActive(false);
            panelView.ItemViewList[index].ItemNum.text = rt.lv.ToString();
            panelView.ItemViewList[index].Icon.spriteName = CommonMethodMgr.GetSquareHeadSprite(rt.job, 1);
            panelView.ItemViewList[index].Icon.atlas = HeadAtlas;
            index++;
        }

        //主公时装
        if (gt.suitIDNo[0] > 0)
        {
            Equipment eq = ItemFactory.CreatEquipByID(gt.suitIDNo[0], 1, 0, 0);
            panelView.ItemViewList[index].ItemName.text = eq.ItemName;
            panelView.ItemViewList[index].ItemName.gameObject.SetActive(true);
            panelView.ItemViewList[index].ItemNum.gameObject.SetActive(false);
            panelView.ItemViewList[index].Icon.spriteName = eq.Icon;
            panelView.ItemViewList[index].Icon.atlas = ItemAtlas;
            index++;
        }

        //进度奖励
        for (int i = 0; i < panelView.ItemViewList.Count - index; ++i)
        {
            if (i < drops.Count && drops[i] != null)
            {
                CommonItem item = ItemFactory.CreatItemByID(drops[i].ID, 1);
                panelView.ItemViewList[i + index].Icon.spriteName = item.ItemIcon;
                panelView.ItemViewList[i + index].Icon.atlas = ItemAtlas;
                panelView.ItemViewList[i + index].ItemName.text = item.ItemName;
                panelView.ItemViewList[i + index].ItemName.gameObject.SetActive(false);
                // The count label appears only for quantities above one, for example "x5".
                if (drops[i].Num > 1)
                {
                    panelView.ItemViewList[i + index].ItemNum.gameObject.SetActive(true);
                    panelView.ItemViewList[i + index].ItemNum.text = "x" + drops[i].Num.ToString();
                }
                else
                {
                    panelView.ItemViewList[i + index].ItemNum.gameObject.SetActive(false);
                }
            }
            else
            {
                panelView.ItemViewList[i + index].gameObject.SetActive(false);
            }
        }

        //属性信息 成长基金 至尊 五岭 不同的显示要求
        if ((GiftType)type == GiftType.GrowUp || type == GiftType.FiveGuard || type == GiftType.Supreme)
        {
            panelView.Attr.Attack.text = gt.showAttack.ToString();
            panelView.Attr.Defence.text = gt.showDefend.ToString();
            panelView.Attr.Hp.text = gt.showHp.ToString();
        }

        //价钱
        panelView.Price.text = SDKManager.Instance.GetNoShopString(gt.BuyCurrencyNum);
        // The localized tip is formatted with BuyCurrencyNum as its first argument.
        string tip = string.Format(Localization.Get(GiftBagControl.Instance.Tips[(int)type]), gt.BuyCurrencyNum);
        panelView.Tips.text = tip;
        panelView.Tips.gameObject.SetActive(SDKManager.Instance.ShowMoneyTip());
        panelView.costIcon.gameObject.SetActive(false);
        panelView.yuanIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// mGiftType chosen here decides the product id in doPay and what buySuc grants.
    /// </summary>
    public void SetGiftType(GiftType type)
    {
        mGiftType = type;
        for (int i = 0; i < GIFT_PAGE_NUM; ++i)
        {
            PlList[i].SetActive(false);
        }
        PlList[(int)type].SetActive(true);
    }

    public void OnButtonClick()
    {
        
        AudioManager.PlaySound(AudioEnum.Button, transform);
        doPay();
    }

    private void doPay()
    {
        // GrowUp maps to no product id, so doPay returns without starting a payment.
        string id = string.Empty;
        switch (mGiftType)
        {
            case GiftType.Activity:
                id = "gift_act";
                break;
            case GiftType.Supreme:
                id = "gift_zhizun";
                break;
            case GiftType.FiveGuard:
                id = "gift_wuling";
                break;
            case GiftType.Super:
                id = "gift_super";
                break;
            case GiftType.Battle:
                id = "gift_pass";
                break;
        }

        if (string.IsNullOrEmpty(id))
            return;

     
        // Removing before adding keeps a single registration when the button is pressed several
        // times.
        Messenger.RemoveListener<string, bool>(800u, relivePayRuc);
        Messenger.AddListener<string, bool>(800u, relivePayRuc, true, 8u);
        SDKManager.Instance.doPay(id);
    }

    void relivePayRuc(string product, bool suc)
    {
        // Only this window's product ids are handled; a result for any other product leaves the
        // listener registered.
        if (product == "gift_act" || product == "gift_zhizun" || product == "gift_wuling" || product == "gift_super" || product == "gift_pass")
        {
            Messenger.RemoveListener<string, bool>(800u, relivePayRuc);
            // A failed payment is still reported to the SDK, and the window stays open for another
            // try.
            if (!suc)
            {
                SDKManager.Instance.DoGiftEvent(product, false);
                return;
            }
            buySuc();
            SDKManager.Instance.DoGiftEvent(product, true);
        }
    }

    private void buySuc()
    {
        // The purchase is recorded and broadcast before anything is granted.
        GiftBagControl.Instance.BoughtGiftBag(mGiftType);

        GiftbagTable gt = TableManager.GetTableData((int)TableID.GiftbagTableID, (int)mGiftType + 1) as GiftbagTable;
        List<DropManager.DropItem> dropitems = DropManager.Instance.GetDrop(gt.DropGroupID);
        List<ItemCell> itemList = new List<ItemCell>();
        // Every drop entry is granted here, unlike the panel, which shows only as many as fit in
        // its slots.
        for (int i = 0; i < dropitems.Count; ++i)
        {
            ItemDataManager.Instance.AddAllItemByID(dropitems[i].ID, dropitems[i].Num);
            ItemCell item = new ItemCell(dropitems[i].ID, dropitems[i].Num);
            itemList.Add(item);
        }

        List<IconCell> iconList = new List<IconCell>();
        //角色
        if (gt.characterID > 0)
        {
            RolepropertyTable rt = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, gt.characterID);
            IconCell icon = new IconCell(CommonMethodMgr.GetSquareHeadSprite(rt.job, 1), rt.name, 1, HeadAtlas, 1);
            iconList.Add(icon);
            Player.Instance.UpdateCharacterActive(rt.job);
            BattleManager.Instance.Window.ChararcterBattleChange.DataInit();
            MainAvatarManager.Instance.AutoSelectUnActivedHero();
            // Unlocking a character activates the job, refreshes the battle character-change data,
            // updates hero selection and adds the character to the battle sequence, in that order.
            Player.Instance.BattleSequenceCharacter(rt.job);
        }

        //主公时装
        if (gt.suitIDNo[0] > 0)
        {
            Equipment equip = ItemFactory.CreatEquipByID(gt.suitIDNo[0], 1, 0, 0);
            IconCell icon = new IconCell(equip.Icon, equip.ItemName, 1, ItemAtlas, equip.Color);
            iconList.Add(icon);
            // Every positive suit id is added as fashion, while only the first is shown as a
            // reward icon.
            for (int i=0; i < gt.suitIDNo.Length ; i++)
            {
                //传入-1 是为了统一主公时装的播放方式
                if (gt.suitIDNo[i] > 0)
                    CommonMethodMgr.AddFashion(gt.suitIDNo[i],-1);
            }

        }

        WindowManager.OpenWindow(13, new object[] { itemList, iconList, false, m_closeCb });
        // The callback is handed to the reward window and cleared, so the OnClose check finds
        // nothing to run a second time.
        m_closeCb = null;
        Close();
    }

    public override void OnActive()
    {
        base.OnActive();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // State is reset before reading args, so arguments missing from a shorter array fall back
        // to null or false instead of a previous open's values.
        m_closeCb = null;
        mIsAutoOpen = false;
        Singleton<MainWindowManager>.Instance.SetTopState(false);
        // Arguments are positional: gift type, auto-open flag, close callback.
        if (args != null && args.Length > 0)
        {
            SetGiftType((GiftType)(int)args[0]);
        }
        if (args != null && args.Length > 1)
        {
            mIsAutoOpen = (bool)args[1];
        }
        if (args != null && args.Length > 2)
        {
            m_closeCb = (Callback)args[2];
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        Singleton<MainWindowManager>.Instance.SetTopState(true);
        if (m_closeCb != null)
        {
            m_closeCb();
            m_closeCb = null;
        }
        // Only a bag that was auto-opened and left unbought counts as a dismissal; openNextBagWin
        // reads this count.
        if (mIsAutoOpen && !GiftBagControl.Instance.IsGiftBagBought(mGiftType))
        {
            GiftBagControl.Instance.ReJectGiftBag(mGiftType);
        }
    }
}

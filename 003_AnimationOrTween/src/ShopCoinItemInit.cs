/*
 * Drives one shop entry that sells gold or diamonds. DiamondDatainit or GoldDatainit reads a table
 * row by position, stores it in data, and lays out the price, the currency icons and any bonus
 * amount. Start wires a click handler that works from that stored row. A click either spends
 * in-game currency (Gold or Zuan) through CommonMethodMgr.UseCoin and credits the bought currency
 * at once. Otherwise, for diamond rows, it starts an SDK payment chosen by price and credits the
 * player when the MSG_PAY_RESULT_SUC message returns. One init method must run before any click,
 * since Click casts data according to the DiamondInit flag.
 */
using UnityEngine;

public class ShopCoinItemInit : MonoBehaviour {

    public GameObject Present;

    public GameObject YuanSprite;

    public UISprite CoinIcon;

    public UISprite CoinSprite;

    public UISprite PresentCoinSprite;

    public UISprite BuyCoinSprite;

    public UILabel CoinPriceLabel;

    public UILabel BuyCoinLabel;

    public UILabel PresentCoinLabel;

    //大物品与小物品放置Coinsprite位置有区别
    public bool LargeItem;

    int tablepos;
    /// <summary>
    /// Chooses how Click and relivePayRuc read data: true means data holds a ShopdiamondTable row,
    /// false a ShopgoldTable row. Only the two init methods set it.
    /// </summary>
    bool DiamondInit;

    /// <summary>
    /// Row loaded by the last init call; it stays null until one of them runs.
    /// </summary>
    TableBaseData data;

    void Start()
    {
        // The handler is assigned with =, so it replaces any earlier onClick on this object
        // instead of adding to it.
        UIEventListener.Get(gameObject).onClick = Click;
    }

    void Click(GameObject obj)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1.0f);

        if (DiamondInit)
        {
            ShopdiamondTable diamondtable = data as ShopdiamondTable;
            // The player receives the base amount plus the bonus, e.g. CurrencyNum 100 with
            // FeedbackNum 20 credits 120.
            int currnum = diamondtable.CurrencyNum + diamondtable.FeedbackNum;
            // Gold or Zuan prices are paid from the player's own balance; when UseCoin returns
            // false nothing is credited and no tip is shown.
            if (diamondtable.BuyCurrencyType == (int)MoneyType.Gold || diamondtable.BuyCurrencyType == (int)MoneyType.Zuan)
            {
                Singleton<SDKManager>.Instance.PayWay = "shop";
                if (CommonMethodMgr.UseCoin((MoneyType)diamondtable.BuyCurrencyType, diamondtable.BuyCurrencyNum))
                {
                    ItemDataManager.Instance.UpdatePlayerMoney(diamondtable.CurrencyType, currnum);
                    CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, CommonMethodMgr.GetMoneyIDFromType((MoneyType)diamondtable.CurrencyType), currnum);
                }
            }
            else
            {
                // Any other price type goes to the external payment path, keyed only by
                // BuyCurrencyNum; crediting happens later in relivePayRuc.
                doPay(diamondtable.BuyCurrencyNum);
            }
        }
        else
        {
            // Gold rows have no else branch, so a gold row priced in another currency does nothing
            // on click beyond the sound.
            ShopgoldTable goldtable = data as ShopgoldTable;
            int currnum = goldtable.CurrencyNum + goldtable.FeedbackNum;
            if (goldtable.BuyCurrencyType == (int)MoneyType.Gold || goldtable.BuyCurrencyType == (int)MoneyType.Zuan)
            {
                Singleton<SDKManager>.Instance.PayWay = "shop";
                if (CommonMethodMgr.UseCoin((MoneyType)goldtable.BuyCurrencyType, goldtable.BuyCurrencyNum))
                {
                    // Takes is cleared before the add so it holds only this purchase's entry when
                    // BuyEventDic runs.
                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.BUY_COIN, currnum);
                    Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, goldtable.BuyCurrencyNum, AnalyticsEvent.SHOP_GUI, 1);
                    ItemDataManager.Instance.UpdatePlayerMoney(goldtable.CurrencyType, currnum);
                    CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, CommonMethodMgr.GetMoneyIDFromType((MoneyType)goldtable.CurrencyType), currnum);
                }
            }
        }

    }

    /// <summary>
    /// Maps the price to a product id. Only 6, 15 and 29 are recognised; any other amount returns
    /// before a listener is registered or a payment starts.
    /// </summary>
    void doPay(int money)
    {
        string product = string.Empty;
        if (money == 6)
        {
            product = "jewels_60";
        }
        else if (money == 15)
        {
            product = "jewels_150";
        }
        else if (money == 29)
        {
            product = "jewels_300";
        }
        else
            return;

        // Removing before adding keeps a single registration of relivePayRuc, even if the player
        // clicks several times before a result arrives.
        Messenger.RemoveListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
        Messenger.AddListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc, true, 8u);

        Singleton<SDKManager>.Instance.doPay(product);
    }

    /// <summary>
    /// Handles the payment result message. Products other than the three ids used by doPay are
    /// ignored and the listener stays registered. For a matching id it unregisters first, so one
    /// result is handled once, then reports failure or credits the stored diamond row's base plus
    /// bonus amount.
    /// </summary>
    void relivePayRuc(string product, bool suc)
    {
        if (product == "jewels_60" || product == "jewels_150" || product == "jewels_300")
        {
            Messenger.RemoveListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);

            if (!suc)
            {
                Singleton<SDKManager>.Instance.DoDiamondEvent(product, false);
                return;
            }

            ShopdiamondTable diamondtable = data as ShopdiamondTable;
            int currnum = diamondtable.CurrencyNum + diamondtable.FeedbackNum;
            ItemDataManager.Instance.UpdatePlayerMoney(diamondtable.CurrencyType, currnum);

            CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, CommonMethodMgr.GetMoneyIDFromType((MoneyType)diamondtable.CurrencyType), currnum);
            Singleton<SDKManager>.Instance.DoDiamondEvent(product, true);
        }
    }

    /// <summary>
    /// Binds this entry to row pos of the diamond table and lays it out. The text set in the
    /// price-type branches is replaced afterwards by GetShopDiamString for every price type. Only
    /// the x offset chosen there survives: 15 for Gold or Zuan, 0 for RMB, unchanged otherwise.
    /// </summary>
    public void DiamondDatainit(int pos)
    {
        tablepos = pos;
        DiamondInit = true;
        ShopdiamondTable table = TableManager.GetTableData((int)TableID.ShopdiamondTableID, pos) as ShopdiamondTable;
        data = table;

        if (table.BuyCurrencyType == (int)MoneyType.Gold || table.BuyCurrencyType == (int)MoneyType.Zuan)
        {
            BuyCoinLabel.text = table.BuyCurrencyNum.ToString();
            BuyCoinLabel.transform.localPosition = new Vector3(15f, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
        }
        else if (table.BuyCurrencyType == (int)MoneyType.RMB)
        {
            BuyCoinLabel.text = Singleton<SDKManager>.Instance.GetShopDiamString(table.BuyCurrencyNum);
            BuyCoinLabel.transform.localPosition = new Vector3(0, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
        }

        string tempbuycoin = Singleton<SDKManager>.Instance.GetShopDiamString(table.BuyCurrencyNum);
        BuyCoinLabel.text = tempbuycoin;
        BuyCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.BuyCurrencyType);
        BuyCoinSprite.MakePixelPerfect();
        // Puts the price icon just left of the label: x is the label's x minus half of each width,
        // using integer halves. For example, label x 15, label width 40 and icon width 31 give 15
        // - 15 - 20 = -20.
        BuyCoinSprite.transform.localPosition = new Vector3(BuyCoinLabel.transform.localPosition.x - BuyCoinSprite.width / 2 - BuyCoinLabel.width / 2, BuyCoinLabel.transform.localPosition.y, 0);

        // A positive FeedbackNum shows the Present group with the bonus in the currency being
        // bought; zero or less hides it.
        if (table.FeedbackNum > 0)
        {
            Present.SetActive(true);
            PresentCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.CurrencyType);
            PresentCoinSprite.MakePixelPerfect();
            PresentCoinLabel.text = CommonMethodMgr.GetCoinNum(table.FeedbackNum);

            // With a bonus, the main coin icon reuses the bonus icon name, since both show
            // CurrencyType.
            CoinSprite.spriteName = PresentCoinSprite.spriteName;
            CoinSprite.MakePixelPerfect();
            CoinPriceLabel.text = CommonMethodMgr.GetCoinNum(table.CurrencyNum);
        }
        else
        {
            Present.SetActive(false);
            CoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.CurrencyType);
            CoinSprite.MakePixelPerfect();
            CoinPriceLabel.text = CommonMethodMgr.GetCoinNum(table.CurrencyNum);
        }
    }

    /// <summary>
    /// Same layout as DiamondDatainit for the gold table. The label keeps the text set by its
    /// price-type branch, the entry icon name is built from pos, and CoinSprite's x depends on
    /// LargeItem.
    /// </summary>
    public void GoldDatainit(int pos)
    {
        tablepos = pos;
        DiamondInit = false;
        ShopgoldTable table = TableManager.GetTableData((int)TableID.ShopgoldTableID, pos) as ShopgoldTable;
        data = table;
        // pos is appended after a fixed prefix, so pos 3 gives shop_img_jb_03, and a matching
        // sprite must exist for each position used.
        CoinIcon.spriteName = "shop_img_jb_0" + pos;
        CoinIcon.MakePixelPerfect();

        if (table.BuyCurrencyType == (int)MoneyType.Gold || table.BuyCurrencyType == (int)MoneyType.Zuan)
        {
            BuyCoinLabel.text = table.BuyCurrencyNum.ToString();
            BuyCoinLabel.transform.localPosition = new Vector3(15f, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
        }
        else if (table.BuyCurrencyType == (int)MoneyType.RMB)
        {
            BuyCoinLabel.text = Singleton<SDKManager>.Instance.GetShopDiamString(table.BuyCurrencyNum);
            BuyCoinLabel.transform.localPosition = new Vector3(0, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
        }

        BuyCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.BuyCurrencyType);
        BuyCoinSprite.MakePixelPerfect();
        BuyCoinSprite.transform.localPosition = new Vector3(BuyCoinLabel.transform.localPosition.x - BuyCoinSprite.width / 2 - BuyCoinLabel.width / 2, BuyCoinLabel.transform.localPosition.y, 0);

        if (table.FeedbackNum > 0)
        {
            Present.SetActive(true);
            PresentCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.CurrencyType);
            PresentCoinSprite.MakePixelPerfect();
            PresentCoinLabel.text = CommonMethodMgr.GetCoinNum(table.FeedbackNum);

            CoinSprite.spriteName = PresentCoinSprite.spriteName;
            CoinSprite.MakePixelPerfect();
            // With a bonus shown, a large item puts the coin icon at x -15 and a small one at x
            // 55; without a bonus both use -15.
            if (LargeItem)
            {
                CoinSprite.transform.localPosition = new Vector3(-15f, CoinSprite.transform.localPosition.y, CoinSprite.transform.localPosition.z);
            }
            else
            {
                CoinSprite.transform.localPosition = new Vector3(55f, CoinSprite.transform.localPosition.y, CoinSprite.transform.localPosition.z);
            }

            CoinPriceLabel.text = CommonMethodMgr.GetCoinNum(table.CurrencyNum);
        }
        else
        {
            Present.SetActive(false);
            CoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.CurrencyType);
            CoinSprite.MakePixelPerfect();
            CoinSprite.transform.localPosition = new Vector3(-15f, CoinSprite.transform.localPosition.y, CoinSprite.transform.localPosition.z);
            CoinPriceLabel.text = CommonMethodMgr.GetCoinNum(table.CurrencyNum);
        }
    }
}

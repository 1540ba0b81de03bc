/*
 * Runs the popup for getting a fashion suit either permanently or as a rental. Datainit fills both
 * sides from a ShopfashionTable row, with the rent price on the left and the permanent price on
 * the right, and selects the permanent option. LeftButton and RightButton switch the selection and
 * restyle both buttons. BuyButton charges the selected price, grants the suit through
 * CommonMethodMgr.AddFashion, tells buyButtonClick which option was taken, and hides the panel;
 * CloseButton only hides it. Awake must run before Datainit, since SetButtons uses the sprites
 * Awake caches.
 */
using UnityEngine;

public class ShopFashionBuyPanelInit : MonoBehaviour {

    public GameObject BuyButton;
    public GameObject LeftButton;
    public GameObject RightButton;

    public GameObject CloseButton;

    public UISprite LeftItemFrame;
    public UISprite RightItemFrame;

    public UISprite LeftItemSprite;
    public UISprite RightItemSprite;

    public UISprite LeftCoin;
    public UISprite RightCoin;

    public UILabel LeftPrice;
    public UILabel RightPrice;

    UISprite leftButtonsprite;
    UISprite rightButtonsprite;

    //永久购买
    bool neverendbtnfocus;

    /// <summary>
    /// Callback signature for the panel's owner: true after a permanent purchase, false after a
    /// rental.
    /// </summary>
    public delegate void BuyButtonClick(bool neverend);
    
    ShopFashionItemInit.FashionState state;
    ShopfashionTable fashiontable;

    //事件
    public BuyButtonClick buyButtonClick;
    void Awake()
    {
        UIEventListener.Get(BuyButton).onClick = ButtonClick;
        UIEventListener.Get(LeftButton).onClick = ButtonClick;
        UIEventListener.Get(RightButton).onClick = ButtonClick;
        UIEventListener.Get(CloseButton).onClick = ButtonClick;
        leftButtonsprite = LeftButton.GetComponent<UISprite>();
        rightButtonsprite = RightButton.GetComponent<UISprite>();
    }

    /// <summary>
    /// Returns early when the suit's EquipTable row is missing. fashiontable and the selection are
    /// already updated by then, so the visuals keep what the previous call showed.
    /// </summary>
    public void Datainit(ShopfashionTable table, ShopFashionItemInit.FashionState fashionstate)
    {
        fashiontable = table;
        state = fashionstate;
        neverendbtnfocus = true;

        EquipTable tablecell = TableManager.GetTableData((int)TableID.EquipTableID, table.SuitID) as EquipTable;
        if (tablecell == null)
            return;

        LeftItemFrame.spriteName = CommonMethodMgr.GetItemFrameFromColor(tablecell.color);
        // Both sides show the same suit frame and icon; only currency and price differ.
        RightItemFrame.spriteName = LeftItemFrame.spriteName;

        LeftItemSprite.spriteName = tablecell.icon.ToString();
        RightItemSprite.spriteName = LeftItemSprite.spriteName;

        LeftCoin.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)fashiontable.RentCurrencyType);
        LeftCoin.MakePixelPerfect();
        LeftPrice.text = fashiontable.RentCurrencyNum.ToString();

        RightCoin.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)fashiontable.BuyCurrencyType);
        RightCoin.MakePixelPerfect();
        RightPrice.text = fashiontable.BuyCurrencyNum.ToString();

        SetButtons();
    }

    /// <summary>
    /// Restyles both buttons by replacing the last character of each sprite name with n or p. The
    /// sprite names must therefore come in pairs differing only in that suffix. The selected side
    /// ends in p and the other in n.
    /// </summary>
    void SetButtons()
    {
        if (neverendbtnfocus)
        {
            leftButtonsprite.spriteName = leftButtonsprite.spriteName.Substring(0, leftButtonsprite.spriteName.Length - 1) + "n";
            rightButtonsprite.spriteName = rightButtonsprite.spriteName.Substring(0, rightButtonsprite.spriteName.Length - 1) + "p";
        }
        else
        {
            leftButtonsprite.spriteName = leftButtonsprite.spriteName.Substring(0, leftButtonsprite.spriteName.Length - 1) + "p";
            rightButtonsprite.spriteName = rightButtonsprite.spriteName.Substring(0, rightButtonsprite.spriteName.Length - 1) + "n";
        }
    }

    /// <summary>
    /// A permanent purchase passes -1 as the duration; a rental passes RentDays.
    /// </summary>
    void BuyFashionSucess(bool neverend)
    {
        if (neverend)
        {
            CommonMethodMgr.AddFashion(fashiontable.SuitID,-1);
        }
        else
        {
            CommonMethodMgr.AddFashion(fashiontable.SuitID, fashiontable.RentDays);
        }
        Singleton<SDKManager>.Instance.BuyClothsEvent(fashiontable.PlaceID);
    }

    /// <summary>
    /// Serves all four buttons with one handler, telling them apart by comparing the clicked
    /// object's GetHashCode with each stored button's.
    /// </summary>
    public void ButtonClick(GameObject obj)
    {
        int objID = obj.GetHashCode();
        if (objID == BuyButton.GetHashCode())
        {
            SDKManager.Takes.Clear();
            if (neverendbtnfocus)
            {
                // Non-RMB prices are charged with UseCoin; if it fails, the suit is not granted
                // and the callback is not invoked.
                if (fashiontable.BuyCurrencyType != (int)MoneyType.RMB)
                {
                    Singleton<SDKManager>.Instance.PayWay = "shop";
                    if (CommonMethodMgr.UseCoin((MoneyType)fashiontable.BuyCurrencyType, fashiontable.BuyCurrencyNum))
                    {
                        BuyFashionSucess(neverendbtnfocus);
                        // The analytics entry is picked by SuitID from CLOTHS_BUY for permanent
                        // purchases, and from CLOTHS_TRY in the rental branch.
                        SDKManager.Takes.Add(AnalyticsEvent.CLOTHS_BUY[fashiontable.SuitID],1);
                        Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, fashiontable.BuyCurrencyNum, AnalyticsEvent.SHOP_GUI, 1);
                        if (buyButtonClick != null)
                        {
                            buyButtonClick(true);
                        }
                    }
                }
                else
                {
                    BuyFashionSucess(neverendbtnfocus);
                    if (buyButtonClick != null)
                    {
                        buyButtonClick(true);
                    }
                }
            }
            else
            {
                if (fashiontable.RentCurrencyType != (int)MoneyType.RMB)
                {
                    Singleton<SDKManager>.Instance.PayWay = "shop";
                    if (CommonMethodMgr.UseCoin((MoneyType)fashiontable.RentCurrencyType, fashiontable.RentCurrencyNum))
                    {
                        BuyFashionSucess(neverendbtnfocus);
                        SDKManager.Takes.Add(AnalyticsEvent.CLOTHS_TRY[fashiontable.SuitID],1);
                        Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, fashiontable.BuyCurrencyNum, AnalyticsEvent.SHOP_GUI, 1);
                        if (buyButtonClick != null)
                        {
                            buyButtonClick(false);
                        }
                    }
                }
                else
                {
                    BuyFashionSucess(neverendbtnfocus);
                    if (buyButtonClick != null)
                    {
                        buyButtonClick(false);
                    }
                }
            }
            // The panel hides after any buy click, including one where UseCoin failed.
            gameObject.SetActive(false);
            
        }
        else if (objID == LeftButton.GetHashCode())
        {
            // Left and right only move the selection and restyle the buttons; nothing is charged
            // until BuyButton.
            neverendbtnfocus = false;
            SetButtons();
        }
        else if (objID == RightButton.GetHashCode())
        {
            neverendbtnfocus = true;
            SetButtons();
        }
        else if (objID == CloseButton.GetHashCode())
        {
            gameObject.SetActive(false);
        }
    }

}

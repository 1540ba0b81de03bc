/*
 * A panel for buying stamina (the Power currency), with every figure taken from the VipTable row
 * for the player's VIP level. Open sets the price text, shows the panel and fills the labels:
 * amount per purchase, purchases left today, and currency icon. Buying first checks today's count
 * against the VIP limit. It then either closes with a tip, or starts an SDK payment for product
 * "power" and waits for message 800. A successful result adds stamina, counts the purchase and
 * closes the window.
 */
using UnityEngine;

public class StrengthBuyPanel : MonoBehaviour
{
    public GameObject CloseBtn;

    public GameObject BuyBtn;

    public GameObject TimeLabelGameObject;

    public UILabel BuyPrice;

    public UISprite BuyMoneyType;

    public UILabel TipLabel;

    public UILabel TimeLabel;

    public UILabel MoreTimeLabel;

    public UILabel DetailLabel;

    private VipTable vipTable;

    private void Awake()
    {
        this.TimeLabel.text = Localization.Get("Strength_Buy_Times");
        // The handlers are attached once, in Awake, so calling Open again does not stack them.
        UIEventListener.Get(this.BuyBtn).onClick += new UIEventListener.VoidDelegate(this.BuyBtnClick);
        UIEventListener.Get(this.TimeLabelGameObject).onClick += new UIEventListener.VoidDelegate(this.TimeBtnClick);
        UIEventListener.Get(this.CloseBtn).onClick += new UIEventListener.VoidDelegate(this.CloseBtnClick);
    }

    private void Init()
    {
        int vipLevel = Player.Instance.VipLevel;
        // The cached row is read again by BuyBtnClick and relivePayRuc, so Open (which calls Init)
        // must run before the buy button is used.
        this.vipTable = (VipTable)TableManager.GetTableData((int)TableID.VipTableID, (long)vipLevel);
        int powerBuyPrice = this.vipTable.powerBuyPrice;
        int curDayBuyCount = Player.Instance.CurDayBuyCount;
        int powerBuyTimes = this.vipTable.powerBuyTimes;
        this.TipLabel.text = string.Format(Localization.Get("Strength_Buy_Tip"), this.vipTable.powerBuyNum);
        // The remaining count is the limit minus today's purchases: with powerBuyTimes 5 and
        // CurDayBuyCount 2, the format gets 3 and 5.
        this.MoreTimeLabel.text = string.Format(Localization.Get("Strength_Buy_Times_More"), powerBuyTimes - curDayBuyCount, powerBuyTimes);
        if (Singleton<SDKManager>.Instance.ShowMoneyTip())
        {
            this.DetailLabel.text = Localization.Get("Strength_Buy_Detail");
        }
        else
        {
            this.DetailLabel.text = string.Empty;
        }
        string moneyIcon = CommonMethodMgr.GetMoneyIcon(CommonMethodMgr.GetMoneyTypeFromType(this.vipTable.powerBuyCurrencyType));
        this.BuyMoneyType.spriteName = moneyIcon;
        // The icon is resized to its atlas sprite's own width and height, so each currency's icon
        // keeps its size.
        int width = this.BuyMoneyType.GetAtlasSprite().width;
        int height = this.BuyMoneyType.GetAtlasSprite().height;
        this.BuyMoneyType.SetDimensions(width, height);
        // At a VIP level above 2 the button that opens the VIP upgrade panel is hidden.
        if (Singleton<StrengthManager>.Instance.IsMaxVip(vipLevel))
        {
            this.TimeLabelGameObject.gameObject.SetActive(false);
        }
    }

    public void Open()
    {
        this.BuyPrice.text = Singleton<SDKManager>.Instance.GetNoShopString(6f);
        base.gameObject.SetActive(true);
        this.Init();
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    private void BuyBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, base.transform, 1f);
        int curDayBuyCount = Player.Instance.CurDayBuyCount;
        int powerBuyTimes = this.vipTable.powerBuyTimes;
        // The limit is checked again at click time. With 5 of 5 purchases used, the window closes
        // and a tip shows instead of a payment.
        if (curDayBuyCount >= powerBuyTimes)
        {
            Singleton<StrengthManager>.Instance.CloseWindow();
            Singleton<StrengthManager>.Instance.OpenTip(Localization.Get("Strength_Tip_Max_Buy"));
        }
        else
        {
            this.doPay();
        }
    }

    private void doPay()
    {
        // Removing before adding keeps repeated taps from registering the result callback twice.
        Messenger.RemoveListener<string, bool>(800u, new Callback<string, bool>(this.relivePayRuc));
        Messenger.AddListener<string, bool>(800u, new Callback<string, bool>(this.relivePayRuc), true, 8u);
        Singleton<SDKManager>.Instance.doPay("power");
    }

    private void relivePayRuc(string product, bool suc)
    {
        // Message 800 can carry results for other products; those are ignored and the listener
        // stays in place.
        if (!(product == "power"))
        {
            return;
        }
        // The listener is dropped after the first "power" result, whether it succeeded or failed.
        Messenger.RemoveListener<string, bool>(800u, new Callback<string, bool>(this.relivePayRuc));
        if (!suc)
        {
            Singleton<SDKManager>.Instance.doEvent("fee_hp_fail");
            Singleton<SDKManager>.Instance.onPayEvent("fee_hp_fail", Singleton<SDKManager>.Instance.PayWay, SDKHandler.ProductPrice[product].ToString());
        }
        else
        {
            // The amount added is the row's powerBuyNum, which is the same number the tip label
            // showed.
            ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, this.vipTable.powerBuyNum);
            Player.Instance.UpdateCurDayCount(Player.Instance.CurDayBuyCount + 1);
            Singleton<StrengthManager>.Instance.CloseWindow();
            Singleton<SDKManager>.Instance.doEvent("fee_hp_suc");
            Singleton<SDKManager>.Instance.onPayEvent("fee_hp_suc", Singleton<SDKManager>.Instance.PayWay, SDKHandler.ProductPrice[product].ToString());
            // PayWay is reset only after both events have reported it.
            Singleton<SDKManager>.Instance.PayWay = "other";
        }
    }

    private void TimeBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, base.transform, 1f);
        Singleton<StrengthManager>.Instance.OpenUpdatePanel();
    }

    private void CloseBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, base.transform, 1f);
        Singleton<StrengthManager>.Instance.CloseWindow();
    }
}

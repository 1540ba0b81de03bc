/*
 * A window with three price buttons, each starting a payment through SDKManager.doWeiPay for its
 * own product code, and it grants currency when the pay-result message comes back. A click first
 * registers relivePayRuc on the messenger and then calls the SDK. When a result for one of the
 * three products arrives, the handler unregisters itself, logs any failure, or on success adds the
 * currency and shows a reward tip.
 */
using UnityEngine; 
using Cmd;


public class WeiXinWin : WindowBase
{
    public GameObject Price1;
    public GameObject Price2;
    public GameObject Price3;

    protected override void Awake()
    {
        base.Awake();
        // All three buttons share ButtonClick, which tells them apart by comparing the clicked
        // object's reference.
        UIEventListener.Get(Price1).onClick = ButtonClick;
        UIEventListener.Get(Price2).onClick = ButtonClick;
        UIEventListener.Get(Price3).onClick = ButtonClick;
    }

    public override void OnActive()
    {
        base.OnActive();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    

    
    void ButtonClick(GameObject obj)
    {
        string cur = string.Empty;

        if (obj == Price1)
        {
            cur = "wx60";
        }
        else if (obj == Price2)
        {
            cur = "wx300";

        }
        else if (obj == Price3)
        {
            cur = "wx1000";

        }
        if(string.IsNullOrEmpty(cur)){
            return;
        }
        // Removing before adding keeps repeated clicks from stacking duplicate handlers, so one
        // result grants currency only once.
        Messenger.RemoveListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
        Messenger.AddListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc, true, 8u);
        Singleton<SDKManager>.Instance.doWeiPay(cur);
    }

    void relivePayRuc(string product, bool suc)
    {

        // Results for other products are ignored, and the listener stays registered.
        if (product == "wx60" || product == "wx300" || product == "wx1000")
        {
            Messenger.RemoveListener<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
            if (!suc)
            {
                //支付失败logevent
                Singleton<SDKManager>.Instance.DoDiamondEvent(product, false);
                return;
            }
            // The amount granted is not the number in the code: wx300 gives 600 of MoneyType.Zuan.
            int gotNum = 0;
            if (product == "wx60")
            {
                gotNum = 80;
            }
            else if (product == "wx300")
            {
                gotNum = 600;

            }
            else if (product == "wx1000")
            {
                gotNum = 2500;

            }
            ItemDataManager.Instance.UpdatePlayerMoney((int)MoneyType.Zuan, gotNum);
            CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, CommonMethodMgr.GetMoneyIDFromType(MoneyType.Zuan), gotNum);
             
            //支付成功的回调
            Singleton<SDKManager>.Instance.DoDiamondEvent(product, true);
        }
    }

   

}

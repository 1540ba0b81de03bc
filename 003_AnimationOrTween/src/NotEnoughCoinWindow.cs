using UnityEngine;

/// <summary>
/// Window 12: tells that gold or diamonds (args[0], a MoneyType) are short and offers to buy them.
/// </summary>
public class NotEnoughCoinWindow : WindowBase
{
    public UISprite MoneyIcon;
    public GameObject OkBtn;

    private MoneyType m_type;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(OkBtn).onClick = OkClick;
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        m_type = (MoneyType)args[0];
        MoneyIcon.spriteName = CommonMethodMgr.GetMoneyIcon(m_type);
    }

    private void OkClick(GameObject go)
    {
        Close();
        if (m_type == MoneyType.Zuan)
        {
            Singleton<SDKManager>.Instance.BuyDiamodMoney();
        }
        else
        {
            Singleton<SDKManager>.Instance.BuyGoldMoney();
        }
    }
}

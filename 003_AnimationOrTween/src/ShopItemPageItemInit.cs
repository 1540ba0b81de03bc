/*
 * Shows one shop row and handles its purchase. Datainit fills the card from a ShopitemTable row
 * and must run before a click, because ButtonsClick reads itemtable. A click with currency type 1
 * or 2 spends the price through CommonMethodMgr.UseCoin. Only if that succeeds does it grant the
 * item, report analytics and show a tip. For rows with a positive BuyPriority it also stores the
 * item as MaxPotionID and has the parent ShopItemPageCtrl re-check every card.
 */
using UnityEngine;

public class ShopItemPageItemInit : MonoBehaviour
{
	public GameObject SpecialPrice;

	public GameObject AlreadyBought;

	public GameObject Buybutton;

	public GameObject YuanSprite;

	public UISprite ItemSprite;

	public UISprite BuyCoinSprite;

	public UILabel ItemNameLabel;

	public UILabel ItemNumLabel;

	public UILabel BuyCoinLabel;

	public UILabel ItemDetailLabel;

	[HideInInspector]
	public int BuyPriority;

	private ShopitemTable itemtable;

	private ShopItemPageCtrl pagectrl;

	private void Start()
	{
		UIEventListener.Get(Buybutton).onClick = ButtonsClick;
		// Looked up in the parents, so it stays null when the card is not under a
		// ShopItemPageCtrl; that case is checked before the refresh.
		pagectrl = GetComponentInParent<ShopItemPageCtrl>();
	}

	public void ButtonsClick(GameObject obj)
	{
		AudioManager.PlaySound(AudioEnum.Button, base.transform);
		// Any other currency type, including 3, plays the click sound and does nothing more.
		if (itemtable.BuyCurrencyType == 1 || itemtable.BuyCurrencyType == 2)
		{
			Singleton<SDKManager>.Instance.PayWay = "shop";
			if (CommonMethodMgr.UseCoin((MoneyType)itemtable.BuyCurrencyType, itemtable.BuyCurrencyNum))
			{
				ItemDataManager.Instance.AddItemByID(itemtable.ItemID, itemtable.ItemNum);
				// Takes is cleared first, so it holds only this purchase's item and count when the
				// events below are sent.
				SDKManager.Takes.Clear();
				SDKManager.Takes.Add(AnalyticsEvent.ITEMS[itemtable.ItemID], itemtable.ItemNum);
				Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, itemtable.BuyCurrencyNum, AnalyticsEvent.SHOP_GUI, 1);
				Singleton<SDKManager>.Instance.BuyPropEvent(itemtable.PlaceID);
				CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, itemtable.ItemID, itemtable.ItemNum);
				// Raising MaxPotionID before the refresh makes this row's priority the new
				// threshold, which marks this and all lower-priority cards as bought.
				if (pagectrl != null && itemtable.BuyPriority > 0)
				{
					ItemDataManager.Instance.MaxPotionID = itemtable.ItemID;
					pagectrl.UpdateItemButtonStates();
				}
			}
		}
	}

	public void Datainit(ShopitemTable table)
	{
		if (table != null)
		{
			itemtable = table;
			BuyPriority = table.BuyPriority;
			// The special-price badge shows only when IsDiscount is positive.
			bool active = ((table.IsDiscount > 0) ? true : false);
			SpecialPrice.SetActive(active);
			PropTable propTable = TableManager.GetTableData((int)TableID.PropTableID, table.ItemID) as PropTable;
			ItemNameLabel.text = propTable.name;
			ItemSprite.spriteName = table.ShowIconID;
			ItemSprite.MakePixelPerfect();
			ItemDetailLabel.text = propTable.detail;
			ItemNumLabel.text = "x" + table.ItemNum;
			// Currency 1 or 2 hides YuanSprite and moves the price label to x=15. Currency 3 shows
			// it at x=0. Any other type keeps the label's current x.
			if (table.BuyCurrencyType == 2 || table.BuyCurrencyType == 1)
			{
				YuanSprite.SetActive(false);
				BuyCoinLabel.transform.localPosition = new Vector3(15f, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
			}
			else if (table.BuyCurrencyType == 3)
			{
				YuanSprite.SetActive(true);
				BuyCoinLabel.transform.localPosition = new Vector3(0f, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
			}
			BuyCoinLabel.text = table.BuyCurrencyNum.ToString();
			BuyCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.BuyCurrencyType);
			BuyCoinSprite.MakePixelPerfect();
			// Puts the icon just left of the label, using halved integer widths: a label at x=15,
			// 60 wide, with a 40-wide icon gives 15 - 20 - 30 = -35.
			BuyCoinSprite.transform.localPosition = new Vector3(BuyCoinLabel.transform.localPosition.x - BuyCoinSprite.width / 2 - BuyCoinLabel.width / 2, BuyCoinLabel.transform.localPosition.y, 0f);
		}
	}

	public void SetButtonState(bool isbuy)
	{
		// True shows the bought marker and hides the buy button; false does the reverse.
		AlreadyBought.SetActive(isbuy);
		Buybutton.SetActive(!isbuy);
	}
}

/*
 * Shows one VIP level page and runs its purchase. ShopVipPageCtrl sets pagectrl, then calls
 * Datainit with the level. Datainit fills the price, detail text, title, five privilege icon pairs
 * and a profession picture. It also creates one reward cell per drop rolled from the row's drop
 * group. Clicking the price button starts payment only for the level directly above the player's;
 * any other page steps back through ReturnPreLevel. The payment callback grants the drops and
 * suit, raises the VIP level, marks the page bought and opens a summary window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopVipPageItemInit : MonoBehaviour
{
	public GameObject PriceButton;

	public GameObject AlreadyBought;

	public GameObject YuanSprite;

	public GameObject ItemsParent;

	public GameObject Item;

	public UISprite pr1Sprite;

	public UISprite pr1TextSprite;

	public UISprite pr2Sprite;

	public UISprite pr2TextSprite;

	public UISprite pr3Sprite;

	public UISprite pr3TextSprite;

	public UISprite pr4Sprite;

	public UISprite pr4TextSprite;

	public UISprite pr5Sprite;

	public UISprite pr5TextSprite;

	public UISprite BuyCoinSprite;

	public UISprite TitleSprite;

	public UITexture ProfessionSprite;

	public List<Texture> Textures;

	public UILabel BuyCoinLabel;

	public UILabel DetailLabel;

	public UILabel ButtonLabel;

	/// <summary>
	/// Assigned by ShopVipPageCtrl before Datainit; ButtonClick and UpdateButtonState read it.
	/// </summary>
	public ShopVipPageCtrl pagectrl;

	/// <summary>
	/// Drops rolled once in Datainit; the same list is shown as cells, granted on purchase and
	/// listed in the summary window.
	/// </summary>
	private List<DropManager.DropItem> drops;

	/// <summary>
	/// Index of the next drop for ShowTips; reset to 0 after a successful purchase.
	/// </summary>
	private int itemindex;

	/// <summary>
	/// Stays null when Datainit finds no row, and then the card is left empty.
	/// </summary>
	private ShopvipTable table;

	private void Start()
	{
		UIEventListener.Get(PriceButton).onClick = ButtonClick;
	}

	public void Datainit(int pos)
	{
		table = TableManager.GetTableData((int)TableID.ShopvipTableID, pos) as ShopvipTable;
		if (table == null)
		{
			return;
		}
		ButtonLabel.text = Singleton<SDKManager>.Instance.GetVipString(table.BuyCurrencyNum);
		if (Singleton<SDKManager>.Instance.ShowMoneyTip())
		{
			// The localized text gets the level for {0} and the price for {1}.
			DetailLabel.text = Localization.Get("VIP_Detail").Replace("{0}", pos.ToString()).Replace("{1}", table.BuyCurrencyNum.ToString());
		}
		else
		{
			DetailLabel.text = string.Empty;
		}
		TitleSprite.spriteName = "shop_img_vip_w" + pos;
		TitleSprite.MakePixelPerfect();
		pr1Sprite.spriteName = table.PrivilegeIcon1;
		pr1Sprite.MakePixelPerfect();
		pr1TextSprite.spriteName = table.PrivilegeTextIcon1;
		pr1TextSprite.MakePixelPerfect();
		pr2Sprite.spriteName = table.PrivilegeIcon2;
		pr2Sprite.MakePixelPerfect();
		pr2TextSprite.spriteName = table.PrivilegeTextIcon2;
		pr2TextSprite.MakePixelPerfect();
		pr3Sprite.spriteName = table.PrivilegeIcon3;
		pr3Sprite.MakePixelPerfect();
		pr3TextSprite.spriteName = table.PrivilegeTextIcon3;
		pr3TextSprite.MakePixelPerfect();
		pr4Sprite.spriteName = table.PrivilegeIcon4;
		pr4Sprite.MakePixelPerfect();
		pr4TextSprite.spriteName = table.PrivilegeTextIcon4;
		pr4TextSprite.MakePixelPerfect();
		pr5Sprite.spriteName = table.PrivilegeIcon5;
		pr5Sprite.MakePixelPerfect();
		pr5TextSprite.spriteName = table.PrivilegeTextIcon5;
		pr5TextSprite.MakePixelPerfect();
		// Level 1 uses the first texture, so Textures needs at least pos entries.
		ProfessionSprite.mainTexture = Textures[pos - 1];
		// Levels 1 and 2 have their own picture offsets; every other level shares (32, 6).
		if (pos == 1)
		{
			ProfessionSprite.gameObject.transform.localPosition = new Vector3(55f, 5f, 0f);
		}
		else if (pos == 2)
		{
			ProfessionSprite.gameObject.transform.localPosition = new Vector3(96f, 6f, 0f);
		}
		else
		{
			ProfessionSprite.gameObject.transform.localPosition = new Vector3(32f, 6f, 0f);
		}
		DropTable dropTableById = Singleton<DropManager>.Instance.GetDropTableById(table.DropGroupID);
		drops = Singleton<DropManager>.Instance.GetDrop(dropTableById);
		for (int i = 0; i < drops.Count; i++)
		{
			GameObject gameObject = NGUITools.AddChild(ItemsParent, Item);
			gameObject.SetActive(true);
			// Cells fill two columns 95 apart and rows 103 apart. With floor(i/2 + 0.5) the rows
			// hold 1, then 2, then 2: i=0 is at (0,0), i=1 at (-95,-103), i=2 at (0,-103), i=3 at
			// (-95,-206).
			gameObject.transform.localPosition = new Vector3(i % 2 * -95, Mathf.FloorToInt((float)i / 2f + 0.5f) * -103);
			ShopVipItemInit component = gameObject.transform.GetComponent<ShopVipItemInit>();
			component.Datainit(drops[i].ID, drops[i].Num);
		}
	}

	public void ButtonClick(GameObject obj)
	{
		AudioManager.PlaySound(AudioEnum.Button, base.transform);
		// The page's object name is its VIP level, set by ShopVipPageCtrl.
		int num = int.Parse(base.gameObject.name);
		// Only the level directly above the player's can be bought; a click on any other page
		// shows the low-level tip and steps back.
		if (pagectrl.GetVipLevel() + 1 == num)
		{
			doPay(num);
		}
		else
		{
			pagectrl.ReturnPreLevel();
		}
	}

	private void doPay(int viplevel)
	{
		string text = string.Empty;
		// Only levels 1 to 3 have product ids; other levels leave text empty and start no payment.
		if (viplevel == 1)
		{
			text = "gift_vip1";
		}
		else if (viplevel == 2)
		{
			text = "gift_vip2";
		}
		else if (viplevel == 3)
		{
			text = "gift_vip3";
		}
		if (!string.IsNullOrEmpty(text))
		{
			// Removing before adding keeps repeated clicks from registering the callback more than
			// once.
			Messenger.RemoveListener<string, bool>(800u, relivePayRuc);
			Messenger.AddListener<string, bool>(800u, relivePayRuc, true, 8u);
			Singleton<SDKManager>.Instance.doPay(text);
		}
	}

	private void relivePayRuc(string product, bool suc)
	{
		// Results for other products are ignored and the callback stays registered.
		if (product == "gift_vip1" || product == "gift_vip2" || product == "gift_vip3")
		{
			// Unregistered on both success and failure, so each payment gets exactly one handled
			// result.
			Messenger.RemoveListener<string, bool>(800u, relivePayRuc);
			Singleton<SDKManager>.Instance.DoVipBuyEvent(product, suc);
			if (suc)
			{
				// Items are granted and saved before the level rises and the button switches to
				// bought.
				AddItems();
				itemindex = 0;
				pagectrl.UpdateVipLevels();
				UpdateButtonState(true);
				List<ItemCell> list = new List<ItemCell>();
				for (int i = 0; i < drops.Count; i++)
				{
					ItemCell item = new ItemCell(drops[i].ID, drops[i].Num);
					list.Add(item);
				}
				// The summary lists every drop, then the suit as a single item, followed by three
				// purchase-privilege icons.
				ItemCell item2 = new ItemCell(table.SuitID, 1);
				list.Add(item2);
				IconCell item3 = new IconCell(table.BuyPrivilegeIcon1, table.BuyPrivilegeText1);
				IconCell item4 = new IconCell(table.BuyPrivilegeIcon2, table.BuyPrivilegeText2);
				IconCell item5 = new IconCell(table.BuyPrivilegeIcon3, table.BuyPrivilegeText3);
				List<IconCell> buyPrivilege = new List<IconCell>
				{
					item3,
					item4,
					item5
				};
				WindowManager.OpenWindow(13, list, buyPrivilege);
			}
		}
	}

	private void AddItems()
	{
		// Each rolled drop is added with its count. The fashion suit is added for its rent days,
		// and the common items are saved once at the end.
		for (int i = 0; i < drops.Count; i++)
		{
			ItemDataManager.Instance.AddAllItemByID(drops[i].ID, drops[i].Num);
		}
		CommonMethodMgr.AddFashion(table.SuitID, table.SuitRentDays);
		ItemDataManager.Instance.SaveData(ItemDataManager.SaveType.CommonItem);
	}

	private void ShowTips()
	{
		// Shows a tip for the current drop and advances. After the last drop it cancels every
		// pending Invoke on this component.
		CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem, drops[itemindex].ID, drops[itemindex].Num);
		itemindex++;
		if (itemindex >= drops.Count)
		{
			CancelInvoke();
		}
	}

	public void UpdateButtonState(bool isbuy)
	{
		AlreadyBought.SetActive(isbuy);
		PriceButton.SetActive(!isbuy);
		// Finger is shared by all pages through pagectrl, so whichever page updates last sets it.
		pagectrl.Finger.SetActive(!isbuy);
	}
}

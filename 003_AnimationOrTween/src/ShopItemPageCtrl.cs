/*
 * Builds one item card under Scrollview for each ShopitemTable row. Each card's buy button is then
 * switched against a threshold: the BuyPriority of the row whose ItemID equals
 * ItemDataManager.MaxPotionID. Datainit runs once, from Start, and fills itemlist.
 * UpdateItemButtonStates repeats only the threshold check over those cards. It runs from OnEnable
 * once isinit is set, and from a card after a priority purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemPageCtrl : MonoBehaviour
{
	public GameObject Scrollview;

	/// <summary>
	/// Holds the cards in creation order, so UpdateItemButtonStates can re-check them without
	/// reading the table again.
	/// </summary>
	private List<ShopItemPageItemInit> itemlist;

	private bool isinit;

	private void Start()
	{
		itemlist = new List<ShopItemPageItemInit>();
		Datainit();
	}

	private void OnEnable()
	{
		// OnEnable can run before Start has built itemlist, so the flag keeps the refresh from
		// running on an empty page.
		if (isinit)
		{
			UpdateItemButtonStates();
		}
	}

	private void Datainit()
	{
		// Stays 0 when no row matches MaxPotionID, and then every card keeps its buy button.
		int num = 0;
		int maxPotionID = ItemDataManager.Instance.MaxPotionID;
		List<ShopitemTable> list = new List<ShopitemTable>();
		TableDataDict table = TableManager.GetTable((int)TableID.ShopitemTableID);
		foreach (KeyValuePair<int, TableBaseData> tableData in table.TableDatas)
		{
			ShopitemTable shopitemTable = tableData.Value as ShopitemTable;
			list.Add(shopitemTable);
			if (shopitemTable.ItemID == maxPotionID)
			{
				num = shopitemTable.BuyPriority;
			}
		}
		Object resource = ResourceMgr.LoadAsset(20010, typeof(GameObject));
		GameObject gameObject = resource as GameObject;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject gameObject2 = NGUITools.AddChild(Scrollview, gameObject);
			gameObject2.name = list[i].PlaceID.ToString();
			// Cards are laid out left to right, 225 apart: index 0 is at x=-284, 1 at -59 and 2 at
			// 166.
			gameObject2.transform.localPosition = new Vector3(-284 + i * 225, 38f, 0f);
			ShopItemPageItemInit component = gameObject2.transform.GetComponent<ShopItemPageItemInit>();
			itemlist.Add(component);
			component.Datainit(list[i]);
			// Rows with a BuyPriority of 0 or less are never marked bought. With a threshold of 2,
			// priorities 1 and 2 show as bought and 3 still shows its button.
			if (list[i].BuyPriority > 0 && list[i].BuyPriority <= num)
			{
				component.SetButtonState(true);
			}
			else
			{
				component.SetButtonState(false);
			}
		}
		UIScrollView component2 = Scrollview.GetComponent<UIScrollView>();
		// Called after all children are added, so the scrollbars match the new content size.
		component2.UpdateScrollbars(false);
		isinit = true;
	}

	public void UpdateItemButtonStates()
	{
		int num = 0;
		TableDataDict table = TableManager.GetTable((int)TableID.ShopitemTableID);
		foreach (KeyValuePair<int, TableBaseData> tableData in table.TableDatas)
		{
			ShopitemTable shopitemTable = tableData.Value as ShopitemTable;
			if (shopitemTable.ItemID == ItemDataManager.Instance.MaxPotionID)
			{
				num = shopitemTable.BuyPriority;
			}
		}
		for (int i = 0; i < itemlist.Count; i++)
		{
			if (itemlist[i].BuyPriority > 0 && itemlist[i].BuyPriority <= num)
			{
				itemlist[i].SetButtonState(true);
			}
			else
			{
				itemlist[i].SetButtonState(false);
			}
		}
	}
}

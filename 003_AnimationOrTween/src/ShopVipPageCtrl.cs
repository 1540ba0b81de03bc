/*
 * Pages through VIP levels, one page per ShopvipTable row. Awake hooks both arrow buttons and runs
 * Datainit. Datainit creates every page hidden, wires each page to this controller, and shows the
 * page whose index equals the player's VIP level. UpdatePageButton sets the arrows' look and
 * colliders for the current page, and asks the page to show as bought or buyable. Arrow clicks and
 * ReturnPreLevel step one page either way. UpdateVipLevels raises the player's level after a
 * successful purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopVipPageCtrl : MonoBehaviour
{
	public GameObject RightBtn;

	public GameObject LeftBtn;

	public GameObject Pages;

	public GameObject Finger;

	private GameObject curPageobj;

	/// <summary>
	/// Pages in table iteration order; a page's list index is compared with the player's VIP level,
	/// and its name holds its VipLevelID.
	/// </summary>
	private List<GameObject> vipPages;

	private UISprite leftBtnSprite;

	private UISprite RightBtnSprite;

	private BoxCollider leftBtnCol;

	private BoxCollider rightBtnCol;

	private bool isinit;

	private void Awake()
	{
		UIEventListener.Get(RightBtn).onClick = ButtonClick;
		// Both arrows share one handler, which tells them apart by comparing hash codes.
		UIEventListener.Get(LeftBtn).onClick = ButtonClick;
		leftBtnSprite = LeftBtn.transform.GetComponent<UISprite>();
		RightBtnSprite = RightBtn.transform.GetComponent<UISprite>();
		leftBtnCol = LeftBtn.transform.GetComponent<BoxCollider>();
		rightBtnCol = RightBtn.transform.GetComponent<BoxCollider>();
		// Built in Awake, so the pages exist before OnEnable first calls Refresh.
		Datainit();
	}

	private void OnEnable()
	{
		if (isinit)
		{
			Refresh();
		}
	}

	public void Refresh()
	{
		// The level is clamped to the last page: level 5 with three pages selects index 2.
		int index = ((GetVipLevel() >= vipPages.Count) ? (vipPages.Count - 1) : GetVipLevel());
		if (curPageobj != null)
		{
			// Hides the page shown before, so only one page is ever active.
			curPageobj.SetActive(false);
		}
		curPageobj = vipPages[index];
		curPageobj.SetActive(true);
		UpdatePageButton();
	}

	public void Datainit()
	{
		vipPages = new List<GameObject>();
		TableDataDict table = TableManager.GetTable((int)TableID.ShopvipTableID);
		Object resource = ResourceMgr.LoadAsset(20011, typeof(GameObject));
		GameObject gameObject = resource as GameObject;
		foreach (KeyValuePair<int, TableBaseData> tableData in table.TableDatas)
		{
			ShopvipTable shopvipTable = tableData.Value as ShopvipTable;
			GameObject gameObject2 = NGUITools.AddChild(Pages, gameObject);
			vipPages.Add(gameObject2);
			gameObject2.SetActive(false);
			gameObject2.name = shopvipTable.VipLevelID.ToString();
			ShopVipPageItemInit component = gameObject2.GetComponent<ShopVipPageItemInit>();
			component.pagectrl = this;
			component.Datainit(shopvipTable.VipLevelID);
		}
		int index = ((GetVipLevel() >= vipPages.Count) ? (vipPages.Count - 1) : GetVipLevel());
		curPageobj = vipPages[index];
		curPageobj.SetActive(true);
		UpdatePageButton();
		isinit = true;
	}

	private void UpdatePageButton()
	{
		// At either end, that side's arrow is drawn black and its collider turned off so it cannot
		// be clicked.
		if (curPageobj == vipPages[0])
		{
			leftBtnSprite.color = Color.black;
			leftBtnCol.enabled = false;
			RightBtnSprite.color = Color.white;
			rightBtnCol.enabled = true;
		}
		else if (curPageobj == vipPages[vipPages.Count - 1])
		{
			leftBtnSprite.color = Color.white;
			leftBtnCol.enabled = true;
			RightBtnSprite.color = Color.black;
			rightBtnCol.enabled = false;
		}
		else
		{
			leftBtnSprite.color = Color.white;
			leftBtnCol.enabled = true;
			RightBtnSprite.color = Color.white;
			rightBtnCol.enabled = true;
		}
		ShopVipPageItemInit component = curPageobj.GetComponent<ShopVipPageItemInit>();
		bool isbuy = false;
		// The page name is parsed back to its VipLevelID; levels at or below the player's level
		// show as already bought.
		if (int.Parse(curPageobj.name) <= GetVipLevel())
		{
			isbuy = true;
		}
		component.UpdateButtonState(isbuy);
	}

	public void ButtonClick(GameObject obj)
	{
		int hashCode = obj.GetHashCode();
		int index = vipPages.IndexOf(curPageobj);
		// Any object other than the right arrow is treated as the left arrow.
		if (hashCode == RightBtn.GetHashCode())
		{
			// Clicks past either end are ignored silently, with no sound.
			if (index + 1 < vipPages.Count)
			{
				curPageobj.SetActive(false);
				curPageobj = vipPages[index + 1];
				curPageobj.SetActive(true);
				UpdatePageButton();
				AudioManager.PlaySound(AudioEnum.Button, base.transform);
			}
		}
		else if (index - 1 >= 0)
		{
			curPageobj.SetActive(false);
			curPageobj = vipPages[index - 1];
			curPageobj.SetActive(true);
			UpdatePageButton();
			AudioManager.PlaySound(AudioEnum.Button, base.transform);
		}
	}

	public void ReturnPreLevel()
	{
		// The tip always shows; the step back happens only when a previous page exists.
		CommonMethodMgr.CreateItemTipsWindow(TipsType.VipLvLow);
		int index = vipPages.IndexOf(curPageobj);
		if (index - 1 >= 0)
		{
			curPageobj.SetActive(false);
			curPageobj = vipPages[index - 1];
			curPageobj.SetActive(true);
			UpdatePageButton();
		}
	}

	public int GetVipLevel()
	{
		return Player.Instance.VipLevel;
	}

	public void UpdateVipLevels()
	{
		// Raises the level by exactly one, then reports the new level to the SDK.
		int vipLevel = GetVipLevel() + 1;
		Player.Instance.UpdateVipLeve(vipLevel);
		Singleton<SDKManager>.Instance.DoVipUp(vipLevel);
	}
}

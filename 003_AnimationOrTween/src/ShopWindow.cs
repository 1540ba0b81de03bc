/*
 * The shop window switches between six tab pages. ButtonsClick hides every page, un-highlights the
 * previous tab, and highlights and shows the chosen one. It also sends a click event to analytics.
 * OnOpen reads args[0] as the starting page and args[1] as whether the tab bar shows; the tab bar
 * shows when fewer than two args are given. OnActive moves the panel's render queue and refreshes
 * the character page. OnClose puts back each hero's body equipment and resumes the battle inside
 * dungeon scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopWindow : WindowBase
{
	public GameObject TabsBg;

	public UISprite PageTipSpr;

	public GameObject ZuanBtn;

	public GameObject GoldBtn;

	public GameObject VipBtn;

	public GameObject FashionBtn;

	public GameObject CharacterBtn;

	public GameObject ItemBtn;

	public GameObject ZuanPage;

	public GameObject GoldPage;

	public GameObject VipPage;

	public GameObject FashionPage;

	public GameObject ItemPage;

	public GameObject CharacterPage;

	/// <summary>
	/// The tab highlighted now; a second click on it only plays the sound.
	/// </summary>
	private GameObject PreFocusBtn;

	protected override void Awake()
	{
		base.Awake();
		AddButtonListeners();
		ShopFashionPageCtrl component = FashionPage.GetComponent<ShopFashionPageCtrl>();
		// Fashion page data is built once, when the window wakes, not on every open.
		component.FashionPageDatainit();
	}

	private void AddButtonListeners()
	{
		UIEventListener.Get(ZuanBtn).onClick = ButtonsClick;
		UIEventListener.Get(GoldBtn).onClick = ButtonsClick;
		UIEventListener.Get(VipBtn).onClick = ButtonsClick;
		UIEventListener.Get(FashionBtn).onClick = ButtonsClick;
		UIEventListener.Get(CharacterBtn).onClick = ButtonsClick;
		UIEventListener.Get(ItemBtn).onClick = ButtonsClick;
	}

	public override void OnActive()
	{
		base.OnActive();
		UIPanel component = GetComponent<UIPanel>();
		component.renderQueue = UIPanel.RenderQueue.StartAt;
		// The panel draws from render queue 2900 up, a fixed starting point instead of NGUI's
		// automatic order.
		component.startingRenderQueue = 2900;
		ShopCharacterPageCtrl component2 = CharacterPage.GetComponent<ShopCharacterPageCtrl>();
		component2.CharacterRefresh();
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
	}

	public override void OnOpen(params object[] args)
	{
		base.OnOpen(args);
		bool isActive = true;
		// Without two args, the tab bar is shown.
		if (args == null || args.Length < 2)
		{
			setTabs(ShopPage.ItemPage, isActive);
		}
		else if (args != null && args.Length >= 2)
		{
			isActive = (bool)args[1];
			setTabs((ShopPage)(int)args[0], isActive);
		}
		// Null args open the diamond tab; otherwise args[0], unboxed as int, picks the tab.
		if (args != null)
		{
			ShopPage shopPage = (ShopPage)(int)args[0];
			switch (shopPage)
			{
			case ShopPage.ZuanPage:
				ButtonsClick(ZuanBtn);
				break;
			case ShopPage.GoldPage:
				ButtonsClick(GoldBtn);
				break;
			case ShopPage.VipPage:
				ButtonsClick(VipBtn);
				break;
			case ShopPage.FashionPage:
				ButtonsClick(FashionBtn);
				break;
			case ShopPage.CharacterPage:
				ButtonsClick(CharacterBtn);
				break;
			case ShopPage.ItemPage:
				ButtonsClick(ItemBtn);
				break;
			}
		}
		else
		{
			ButtonsClick(ZuanBtn);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		List<Hero> heroList = Player.Instance.GetHeroList();
		if (heroList != null && heroList.Count > 0)
		{
			for (int i = 0; i < heroList.Count; i++)
			{
				// The value stored under attribute 9 is used as an EquipTable id; rows that are
				// not found are skipped.
				int value = heroList[i].CharacterAttribute.GetValue(9);
				EquipTable equipTable = TableManager.GetTableData((int)TableID.EquipTableID, value) as EquipTable;
				if (equipTable != null)
				{
					heroList[i].AddOrUpdateEquipment(EquipmentPart.Body, equipTable.modelresource);
				}
			}
		}
		// Only the two dungeon scene types resume the battle on close.
		if (SceneMapManager.CurSceneType == SceneType.Indun || SceneMapManager.CurSceneType == SceneType.EliteIndun)
		{
			Singleton<BattleManager>.Instance.ResumeBattle();
		}
	}

	private void setTabs(ShopPage shopPage, bool isActive)
	{
		ZuanBtn.SetActive(isActive);
		GoldBtn.SetActive(isActive);
		VipBtn.SetActive(isActive);
		FashionBtn.SetActive(isActive);
		CharacterBtn.SetActive(isActive);
		ItemBtn.SetActive(isActive);
		TabsBg.SetActive(isActive);
		// The page tip sprite is shown exactly when the tab bar is hidden, and hidden when it is
		// shown.
		PageTipSpr.gameObject.SetActive(!isActive);
	}

	private void CloseAllPage()
	{
		ZuanPage.SetActive(false);
		GoldPage.SetActive(false);
		ItemPage.SetActive(false);
		VipPage.SetActive(false);
		CharacterPage.SetActive(false);
		FashionPage.SetActive(false);
	}

	private void ButtonsClick(GameObject obj)
	{
		AudioManager.PlaySound(AudioEnum.Button, base.transform);
		int hashCode = obj.GetHashCode();
		// Returning before the un-highlight keeps the current tab highlighted.
		if (PreFocusBtn == obj)
		{
			return;
		}
		if (PreFocusBtn != null)
		{
			CommonMethodMgr.ChangeButtonSprite(PreFocusBtn, false);
		}
		// The clicked object's hash code is matched against each tab; anything matching none
		// leaves every page as it was.
		if (hashCode == ZuanBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = ZuanBtn;
			CommonMethodMgr.ChangeButtonSprite(PreFocusBtn, true);
			ZuanPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_DIAMOND);
		}
		else if (hashCode == GoldBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = GoldBtn;
			CommonMethodMgr.ChangeButtonSprite(PreFocusBtn, true);
			GoldPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_COIN);
		}
		else if (hashCode == VipBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = VipBtn;
			CommonMethodMgr.ChangeButtonSprite(PreFocusBtn, true);
			VipPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_VIP);
		}
		else if (hashCode == CharacterBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = CharacterBtn;
			CommonMethodMgr.ChangeButtonSprite(CharacterBtn, true);
			CharacterPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_HERO);
		}
		else if (hashCode == ItemBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = ItemBtn;
			CommonMethodMgr.ChangeButtonSprite(PreFocusBtn, true);
			ItemPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_PROPs);
		}
		else if (hashCode == FashionBtn.GetHashCode())
		{
			CloseAllPage();
			PreFocusBtn = FashionBtn;
			CommonMethodMgr.ChangeButtonSprite(FashionBtn, true);
			FashionPage.SetActive(true);
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_FASHION);
		}
	}
}

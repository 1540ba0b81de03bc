/*
 * Window that redeems a typed code and then grants and shows its rewards. DuiBtnClick registers
 * exchangeSuc for message 801 and sends a non-empty code through SDKManager. When the result
 * string arrives, the window closes, SDKManager parses the string into items, and
 * showExchangeItems sends each item to an add helper chosen by its table's itemType. Each helper
 * grants the reward, appends display cells to itemCellList or iconCellList, and tallies counts in
 * the shared SDKManager.Takes dictionary. Both lists are then passed to window 13, and an
 * analytics event is sent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 描述：兑换界面
/// </summary>
public class ExchangeWin : WindowBase
{
	/************************************************************************/
	/* 属性                                                                 */
	/************************************************************************/
	#region Property

	public UIInput CodeInput;			// 礼包码

	/// <summary>
	/// HeadAtlas is given to the icon cells for character heads; ItemAtlas is given to the icon
	/// cells for equipment.
	/// </summary>
	public UIAtlas HeadAtlas;			// 头像图集
	public UIAtlas ItemAtlas;			// Item图集

	/// <summary>
	/// Both lists are rebuilt on each successful exchange. addProp fills the item list; characters,
	/// gift suits, suits and VIP privileges fill the icon list.
	/// </summary>
	private List<ItemCell> itemCellList	= new List<ItemCell>();
	private List<IconCell> iconCellList	= new List<IconCell>();

	#endregion

	/************************************************************************/
	/* 继承方法                                                             */
	/************************************************************************/
	#region Overwrite

	protected override void Awake()
	{
        base.Awake();
	}

	public override void OnActive()
	{
		base.OnActive();
	}

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(object[] args)
	{
		base.OnOpen(args);
	}

    public override void OnClose()
    {
        base.OnClose();
    }

	#endregion

	/************************************************************************/
	/* 实现方法                                                             */
	/************************************************************************/
	#region Public

	// 兑换
	public void DuiBtnClick()
	{
		// Removing before adding means repeated clicks do not stack registrations of exchangeSuc
		// for message 801.
		Messenger.RemoveListener<string>(801, exchangeSuc);
		Messenger.AddListener<string>(801, exchangeSuc, true, 8);

		// 按钮音符
		AudioManager.PlaySound(AudioEnum.Button, transform.parent);

		string code = CodeInput.label.text;
		// An empty code sends nothing, though the listener registered above stays in place.
		if (code != string.Empty)
		{
			Singleton<SDKManager>.Instance.getExchangeItem(code);
		}
	}

	// 兑换成功
	private void exchangeSuc(string res)
	{
		// The window closes first; the rewards then appear in a separate window opened at the end
		// of showExchangeItems.
		Close();

		List<SDKManager.ExchangeItem> items = Singleton<SDKManager>.Instance.GetExchangeList(res);

		showExchangeItems(items);
	}

	#endregion

	#region Private

	// 奖励列表
	private void showExchangeItems(List<SDKManager.ExchangeItem> items)
	{
		// SDKManager.Takes is static and is cleared here, so each exchange tallies only its own
		// rewards.
		itemCellList.Clear();
		iconCellList.Clear();
		SDKManager.Takes.Clear();

		// 处理每个兑换项
		for (int i = 0; i < items.Count; i++)
		{
			SDKManager.ExchangeItem item = items[i];
			OperationitemTable table = item.GetItemTable();
			// Items without an operation table entry are skipped, with no cell and no tally.
			if (table == null)
				continue;

			// 物品类型
			switch (table.itemType)
			{
			case 1:		// 角色
				addCharacter(table.itemID);
				break;
			case 2:		// 礼包
				addGift(table.itemID);
				break;
			case 3:		// 服装
				// Suits from a code pass day -1, the same value addSuit defaults to; only addVip
				// passes a rental day count.
				addSuit(table.itemID, -1);
				break;
			case 4:		// 道具
				// Only props use the item's num; characters, gifts, suits and VIP levels ignore
				// it.
				addProp(table.itemID, item.num);
				break;
			case 5:		// VIP等级
				addVip(table.itemID);
				break;
			default:
				break;
			}
		}

		// 打开奖品界面
		WindowManager.OpenWindow(13, new object[] { itemCellList, iconCellList });

		// 埋点统计
		Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_CDKEY, 1, AnalyticsEvent.MAIN_GUI, 1);
	}

	// 记录获得物品
	private void AddTakes(string key, int num)
	{
		// Counts accumulate per key, so one prop reached twice, for example 5 and then 3, ends as
		// a single entry of 8.
		if (SDKManager.Takes.ContainsKey(key))
		{
			SDKManager.Takes[key] += num;
		}
		else
		{
			SDKManager.Takes.Add(key, num);
		}
	}

	// 增加角色
	void addCharacter(int id)
	{
		// Ids of zero or below are ignored, so callers can pass unset table fields.
		if (id <= 0)
			return;

		// 显示兑换结果
		RolepropertyTable table = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, id);
		IconCell icell = new IconCell(CommonMethodMgr.GetSquareHeadSprite(table.job, 1), table.name, 1, HeadAtlas, 1);
		iconCellList.Add(icell);
		// Both the analytics key and the activation use the character's job, not the table id.
		AddTakes(AnalyticsEvent.HEROS[table.job], 1);

		Player.Instance.UpdateCharacterActive(table.job);
	}

	// 增加礼包
	void addGift(int id)
	{
		if (id <= 0)
			return;

		// Gift ids here are at least 1, and id-1 turns them into a GiftType value, so id 1 gives
		// 0.
		GiftBagControl.Instance.BoughtGiftBag((GiftType)(id-1));

		GiftbagTable gt = TableManager.GetTableData((int)TableID.GiftbagTableID, id) as GiftbagTable;

		// 道具一
		List<DropManager.DropItem> drops = DropManager.Instance.GetDrop(gt.DropGroupID);
		for (int i = 0; i < drops.Count; i++)
		{
			addProp(drops[i].ID, drops[i].Num);
		}
		
		if (gt.characterID > 0)
		{
			addCharacter(gt.characterID);
		}
		
		// Only the first suit id gets a display cell and a tally. The loop below adds every
		// positive entry as a fashion, including the first.
		if (gt.suitIDNo[0] > 0)
		{
			Equipment equipment = ItemFactory.CreatEquipByID(gt.suitIDNo[0], 1, 0, 0);
			// 显示兑换结果
			AddTakes(AnalyticsEvent.CLOTHS_BUY[gt.suitIDNo[0]], 1);
			IconCell icell = new IconCell(equipment.Icon, equipment.ItemName, 1, ItemAtlas, equipment.Color);
			iconCellList.Add(icell);
			for (int i = 0; i < gt.suitIDNo.Length; i++)
			{
				if (gt.suitIDNo[i] > 0)
				{
					CommonMethodMgr.AddFashion(gt.suitIDNo[i], -1);
				}
			}
		}
	}

	// 增加服装
	void addSuit(int id, int day = -1)
	{
		if (id <= 0)
			return;

		Equipment equipment = ItemFactory.CreatEquipByID(id, 1, 0, 0);
		// 显示兑换结果
		AddTakes(AnalyticsEvent.CLOTHS_BUY[id], 1);
		IconCell icell = new IconCell(equipment.Icon, equipment.ItemName, 1, ItemAtlas, equipment.Color);
		iconCellList.Add(icell);
		CommonMethodMgr.AddFashion(id, day);
	}

	// 增加道具
	void addProp(int id, int num)
	{
		// Non-positive ids from drop lists or tables are skipped before anything is granted.
		if (id <= 0)
			return;

		// 添加物品到通用包
		ItemDataManager.Instance.AddAllItemByID(id, num);

		// 显示兑换结果
		ItemCell icell = new ItemCell(id, num);
		itemCellList.Add(icell);
		AddTakes(AnalyticsEvent.ITEMS[id], num);
	}

	// 增加VIP等级
	void addVip(int id)
	{
		// The VIP level only ever rises. The drops, the suit and the privilege cells below are
		// granted even when the player already has this level.
		if (id > Player.Instance.VipLevel)
		{
			Player.Instance.UpdateVipLeve(id);
			Singleton<SDKManager>.Instance.DoVipUp(id);
		}

		/// VIP表
		ShopvipTable shopVipTable = TableManager.GetTableData((int)TableID.ShopvipTableID, id) as ShopvipTable;

		// 获取drop表道具
		DropTable dt = DropManager.Instance.GetDropTableById(shopVipTable.DropGroupID);
		// The drop table is looked up first here, whereas addGift passes its DropGroupID straight
		// to GetDrop.
		List<DropManager.DropItem> drops = DropManager.Instance.GetDrop(dt);
		for (int i = 0, l = drops.Count; i < l; i++)
		{
			addProp(drops[i].ID, drops[i].Num);
		}
		
		// 时装表
		addSuit((int)shopVipTable.SuitID, shopVipTable.SuitRentDays);
		
		// 特权表
		IconCell icell1 = new IconCell(shopVipTable.BuyPrivilegeIcon1, shopVipTable.BuyPrivilegeText1, 1, null, 1);
		IconCell icell2 = new IconCell(shopVipTable.BuyPrivilegeIcon2, shopVipTable.BuyPrivilegeText2, 1, null, 1);
		IconCell icell3 = new IconCell(shopVipTable.BuyPrivilegeIcon3, shopVipTable.BuyPrivilegeText3, 1, null, 1);
		// All three privilege cells are added with a null atlas for every VIP reward.
		iconCellList.Add(icell1);
		iconCellList.Add(icell2);
		iconCellList.Add(icell3);
	}

	#endregion
}

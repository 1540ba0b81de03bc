/*
 * Shows a VIP-tiered sign-in window. For the chosen tier it fills day slots from drop tables,
 * shows a fashion model, marks claimed days and today, and switches between a claim button and a
 * buy-VIP button. WindowInit chooses the starting tier, and page buttons switch tiers by the
 * number in their name. Claiming advances and saves the stored position, grants an item or
 * fashion, reports analytics and opens the reward window. The close callback stored by OnOpen is
 * passed to that window, or it runs on close if no claim happens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Cmd;

public class SigninWindow : WindowBase {

    /// <summary>
    /// Parallel per-slot lists. The item lists are filled for slots 0 to 5, while DayFrames is
    /// indexed by days 1 to 7.
    /// </summary>
    public List<UISprite> DayFrames;
    public List<UISprite> ItemFrames;
    public List<UISprite> ItemSprites;
    public List<UILabel> ItemNums;
    public List<UILabel> ItemNanmes;
    public List<GameObject> ItemMaskObj;
    public List<GameObject> PageBtns;

    public GameObject FocusSprtie;
    public GameObject FashionHero;
    public GameObject GetRewardBtn;
    public GameObject BuyVIPBtn;
    public UILabel BuyVIPLabel;
    public UISprite VIPSprite;

    /// <summary>
    /// The tier whose page is shown. The claim button acts on it, and page clicks for the same tier
    /// are ignored.
    /// </summary>
    private int CurFocusLevel;
    /// <summary>
    /// Tiers that CheckSigninPageState reports as active. Whether a tier is in this list decides
    /// which mode levelPageInit draws.
    /// </summary>
    List<int> ActivePageList;
	private GameObject HeroObj = null;

    Callback m_closeCb;

    protected override void Awake()
    {
        base.Awake();
        foreach (var item in PageBtns)
        {
            // Each page button carries its tier as its GameObject name, which PageButtonClick
            // parses.
            UIEventListener.Get(item).onClick = PageButtonClick;
        }
        // Both action buttons share ButtonClick, which tells them apart by object.
        UIEventListener.Get(GetRewardBtn).onClick = ButtonClick;
        UIEventListener.Get(BuyVIPBtn).onClick = ButtonClick;
    }

    public override void OnActive()
    {
        base.OnActive();

        WindowInit();

        UIPanel panel = this.GetComponent<UIPanel>();
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        panel.startingRenderQueue = 2850;
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
        UIPanel panel = this.GetComponent<UIPanel>();
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        panel.startingRenderQueue = 2850;
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        m_closeCb = null;
        // Only a single argument is taken as the close callback.
        if(args != null && args.Length == 1)
        {
            m_closeCb = (Callback)args[0];
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if(m_closeCb != null)
        {
            m_closeCb();
            // Cleared after the call so the callback runs only once.
            m_closeCb = null;
        }
    }

	/// <summary>
	/// 窗口初始化.
	/// </summary>
    void WindowInit()
    {
        // Chooses the page. It uses the last active tier, capped at the player's VIP level; for
        // example, active [1,3] with VIP 2 shows tier 2. With no active tier, VIP 3 or higher
        // closes the window, and lower VIP shows the next tier up, so VIP 1 shows tier 2.
        ActivePageList = CommonMethodMgr.CheckSigninPageState();
        int CurLevel = 0;
        if (ActivePageList.Count > 0)
        {
            CurLevel = ActivePageList[ActivePageList.Count - 1];
            if (Player.Instance.VipLevel < CurLevel)
                CurLevel = Player.Instance.VipLevel;
            levelPageInit(CurLevel);
        }
        else
        {
            if (Player.Instance.VipLevel >= 3)
            {
                Close();
            }
            else
            {
                CurLevel = Player.Instance.VipLevel + 1;
                levelPageInit(CurLevel);
            }
        }
    }

	/// <summary>
	/// 页面初始化.
	/// </summary>
	/// <param name="level">Level.</param>
    void levelPageInit(int level)
    {
        SigninDate Sdate = SigninDataManager.Instance.GetSigninDateFromLevel(level);
        // Closes the window when the tier has no saved sign-in data.
        if (Sdate == null)
        {
            Close();
            return;
        }

        CurFocusLevel = level;
        VIPSprite.spriteName = "signin_img_logo_vip" + level;
        updatePageItem(level);
        if (ActivePageList.Contains(level))
        {
            // Today follows the last claimed position and wraps after 7: position 2 gives day 3,
            // and position 7 gives day 1. Today's frame sprite has its last character replaced by
            // 2.
            int CurDay = (Sdate.LastSigninPos + 1) > 7 ? 1 : Sdate.LastSigninPos + 1;
            DayFrames[CurDay - 1].spriteName = DayFrames[CurDay - 1].spriteName.Substring(0, DayFrames[CurDay - 1].spriteName.Length - 1) + "2";

            int CurVipLevel = Player.Instance.VipLevel;
            // Tiers at or below the VIP level can claim, with the button mask hidden. Higher tiers
            // offer a VIP purchase instead.
            if (CurVipLevel >= level)
            {
                GetRewardBtn.SetActive(true);
                BuyVIPBtn.SetActive(false);
                GameObject BG = GetRewardBtn.transform.FindChild("ButtonMaskSprite").gameObject;
                BG.SetActive(false);
            }
            else
            {
                GetRewardBtn.SetActive(false);
                BuyVIPBtn.SetActive(true);
                BuyVIPLabel.text = "购买VIP" + level;
            }

            // Days before today are masked as claimed; for example, day 3 masks slots 0 and 1.
            for (int i = 0; i < ItemMaskObj.Count; i++)
            {
                if (i < CurDay - 1)
                    ItemMaskObj[i].SetActive(true);
                else
                    ItemMaskObj[i].SetActive(false);
            }
        }
        else
        {
            // For an inactive tier, the mask count comes from the saved position. It counts one
            // more when at least one whole day has passed since the last claim: position 3 claimed
            // yesterday masks 4 slots, while position 3 claimed today masks 3.
            int CurMask;
            DateTime LastDate = CommonMethodMgr.GetDateTimeByDays(Sdate.LastSigninDay);
            TimeSpan TimeValue = CommonMethodMgr.GetTimeDifferenceValue(LastDate);
            if ((int)TimeValue.TotalDays > 0)
            {
                CurMask = (Sdate.LastSigninPos + 1) > 7 ? 1 : Sdate.LastSigninPos + 1;
            }
            else
                CurMask = Sdate.LastSigninPos;

            GameObject BG = GetRewardBtn.transform.FindChild("ButtonMaskSprite").gameObject;
            BG.SetActive(true);
            int CurVipLevel = Player.Instance.VipLevel;
            if (CurVipLevel >= level)
            {
                GetRewardBtn.SetActive(true);
                BuyVIPBtn.SetActive(false);
            }
            else
            {
                GetRewardBtn.SetActive(false);
                BuyVIPBtn.SetActive(true);
                BuyVIPLabel.text = "购买VIP" + level;
                // A tier above the player's VIP level shows no masks.
                CurMask = 0;
            }
            for (int i = 0; i < ItemMaskObj.Count; i++)
            {
                if (i < CurMask)
                    ItemMaskObj[i].SetActive(true);
                else
                    ItemMaskObj[i].SetActive(false);
            }
        }
    }

	/// <summary>
	/// 更新界面Item中每日的奖励和角色.
	/// </summary>
	/// <param name="level">Level.</param>
    void updatePageItem(int level)
    {
        // Fills slots 0 to 5 from the tier's six day drops, then replaces the preview model with
        // the tier's fashion for its job.
        SignTable table = TableManager.GetTableData((int)TableID.SignTableID, level) as SignTable;
        RefreshItem(table.FirstDay, 0);
        RefreshItem(table.SecondDay, 1);
        RefreshItem(table.ThirdDay, 2);
        RefreshItem(table.ForuthDay, 3);
		RefreshItem(table.FivthDay,4);
		RefreshItem(table.SixthDay,5);

		if (null != HeroObj)
		{
			// The old model is removed immediately, so switching pages never leaves two models
			// under FashionHero.
			UnityEngine.Object.DestroyImmediate(HeroObj);
		}
		List<int> heroPart = new List<int>();
		heroPart.Add(table.characterFashion);
		HeroObj = Avatar.Create(heroPart, CharacterType.Hero, table.NeedJobID);
		if (null != HeroObj)
		{
			HeroObj.transform.parent = this.FashionHero.transform;
			
			HeroObj.transform.localPosition = new Vector3 (0, -85, -250);
			HeroObj.transform.localRotation = Quaternion.Euler (0, 180, 0);
			HeroObj.transform.localScale = new Vector3 (90, 90, 90);
			
			HeroObj.SetActive(true);
		}
    }

	/// <summary>
	/// 获取战利品并更新ui.
	/// </summary>
	/// <param name="dropid">Dropid.</param>
	/// <param name="pos">Position.</param>
    void RefreshItem(int dropid, int pos)
    {
        DropTable table = DropManager.Instance.GetDropTableById(dropid);
        List<DropManager.DropItem> itemlist = DropManager.Instance.GetDrop(table);
        // Only the first drop result is shown. A count of 1 leaves the number label blank.
        PropTable itemTable = TableManager.GetTableData((int)TableID.PropTableID, itemlist[0].ID) as PropTable;
        if (itemTable != null)
        {
            ItemFrames[pos].spriteName = CommonMethodMgr.GetItemFrameFromColor(itemTable.color);
            ItemSprites[pos].spriteName = itemTable.icon;
            ItemNums[pos].text = (itemlist[0].Num > 1) ? itemlist[0].Num.ToString() : string.Empty;
            ItemNanmes[pos].text = itemTable.name;
        }
    }

    public void PageButtonClick(GameObject obj)
    {
        int level = int.Parse(obj.name);
        // Re-clicking the shown tier does nothing. Button names must parse as integers.
        if (CurFocusLevel != level)
        {
			levelPageInit(level);
        }
    }

    public void ButtonClick(GameObject obj)
    {
        int HashVal = obj.GetHashCode();
        if (HashVal == GetRewardBtn.GetHashCode())
        {
            SigninDate Sdate = SigninDataManager.Instance.GetSigninDateFromLevel(CurFocusLevel);
            // Stores today's date and advances the position with the same wrap as the page (7 goes
            // back to 1), then saves before granting the reward.
            Sdate.LastSigninDay = CommonMethodMgr.ConvertTimeToDays();
            Sdate.LastSigninPos = (Sdate.LastSigninPos + 1) > 7 ? 1 : (Sdate.LastSigninPos + 1);
            SigninDataManager.Instance.SaveData();
            List<ItemCell> gainItem = new List<ItemCell>();
            SignTable table = TableManager.GetTableData((int)TableID.SignTableID, CurFocusLevel) as SignTable;
            int dropId = 0;
            // Positions 1 to 6 map to the day drops. Position 7 matches no case, so dropId stays 0
            // and the tier's fashion is granted instead.
            switch (Sdate.LastSigninPos)
            {
                case 1:
                    dropId = table.FirstDay;
                    break;
                case 2:
                    dropId = table.SecondDay;
                    break;
                case 3:
                    dropId = table.ThirdDay;
                    break;
                case 4:
                    dropId = table.ForuthDay;
                    break;
                case 5:
                    dropId = table.FivthDay;
                    break;
                case 6:
                    dropId = table.SixthDay;
                    break;
                default:
                    break;
            }

            // The analytics list is cleared so it holds only this claim's reward.
            SDKManager.Takes.Clear();

            if (dropId != 0)
            {
                DropTable table1 = DropManager.Instance.GetDropTableById(dropId);
                List<DropManager.DropItem> itemlist = DropManager.Instance.GetDrop(table1);
                // Only the first drop result is granted and reported.
                ItemCell addCell = new ItemCell(itemlist[0].ID, itemlist[0].Num);
                gainItem.Add(addCell);
                SDKManager.Takes.Add(AnalyticsEvent.ITEMS[itemlist[0].ID], itemlist[0].Num);
                ItemDataManager.Instance.AddItemAndEquipByID(itemlist[0].ID, itemlist[0].Num);  
            }
            else
            {
                ItemCell cell = new ItemCell(table.characterFashion, 1);
                gainItem.Add(cell);
                CommonMethodMgr.AddFashion(table.characterFashion, FashionComeFrom.MysFashionCust);
                SDKManager.Takes.Add(AnalyticsEvent.CLOTHS_BUY[table.characterFashion], 1);
                // Character attributes for the fashion's job are recalculated after the fashion is
                // added.
                Player.Instance.CalculateCharacterAttr(table.NeedJobID);
            }
            SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_SIGN, 1, AnalyticsEvent.MAIN_GUI, 1);

            // The reward window receives the gained items and the close callback. The callback is
            // then cleared here so OnClose will not call it again, and WindowInit redraws the page
            // with the new position.
            WindowManager.OpenWindow(13, new object[] { gainItem, null, true, m_closeCb }); 
            m_closeCb = null;
            WindowInit();
        }
        else if (HashVal == BuyVIPBtn.GetHashCode())
        {
            // Opens the shop on its VIP page.
            WindowManager.OpenWindow(3008, new object[] { ShopPage.VipPage });
        }
    }
}

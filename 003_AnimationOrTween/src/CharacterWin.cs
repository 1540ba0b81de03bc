/*
 * Drives the hero window: it builds five CharItemView cells, one per job ID 1 to 5, keeps one
 * focused cell and fills the buy/upgrade panel and attribute display from that cell's hero.
 * UpdateButton sets m_buttonStates from whether the hero is enabled and below level 50. The click
 * handlers branch on that stored mode, so UpdateButton must run after every focus or data change.
 * Purchases and upgrades spend currency and update Player data, then refresh the cells, the
 * buttons and the attributes in that order. The one-key upgrade goes through an SDK payment and
 * finishes in a message callback; MyEquip is a plain id-and-level pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyEquip
{
    public int Id;
    public int Level;

    public void Init(int id,int level)
    {
        Id = id;
        Level = level;
    }
}

public class CharacterWin : WindowBase {
	
	public GameObject Scrollview;
	public GameObject CloseButton;
	public GameObject BackGrounds;
	public GameObject UpgradeButton;
	public UILabel CoinNeed;
	public UILabel UpgradeOrBuyLabel;
	public UISprite CoinSpr;
	public GameObject MaxLabel;
	public GameObject FullUpgradeButton;
	public UILabel UpgradeFullCost;
	public UILabel CharNameLabel;

	public UILabel CharCurLevel;
	public UILabel CharAttackValue;
	public UILabel CharDefenceValue;
	public UILabel CharLifeValue;
	
	public List<UISprite> EquipIconList;
	public List<UISprite> EquipIconNewList;
	public List<UISprite> SkillIconList;
	public List<UISprite> SkillIconNewList;
	//Character alignment
	private List<CharItemView> m_charItemViewList = null;
	/// <summary>
	/// Cell i sits at y = 48 - 96*i, so i=0 gives 48, i=1 gives -48 and i=4 gives -336.
	/// </summary>
	private const int ITEM_HEIGHT = 96;
    private const int GAP_WIDTH = 120;

	/// <summary>
	/// The cell whose hero drives the buttons and attribute panel. onItemClick sets it, and
	/// UpdateButton, UpdateAttr and the click handlers need it non-null.
	/// </summary>
	private CharItemView m_focusCharItemView = null;

	/// <summary>
	/// Mode of the main button, recomputed by UpdateButton; the click handlers read it rather than
	/// re-checking the hero.
	/// </summary>
	private enum ButtonStates
	{
		UpgradeCharacter,
		BuyCharacter,
		MaxLevel,
	}
	private ButtonStates m_buttonStates;


	protected override void Awake()
	{
		base.Awake();
		WindowInit();
	}
	
	/// <summary>
	/// Loads the cell prefab and creates five cells under Scrollview. If the prefab fails to load,
	/// the list stays empty.
	/// </summary>
	private void WindowInit()
    {
		m_charItemViewList = new List<CharItemView>();

		//Initial Scroll view items
		GameObject temp = ResourceMgr.LoadAsset(20006, typeof(GameObject), true) as GameObject;
		if(temp != null)
		{
			for(int i=0;i<5;i++)
			{
				GameObject o =  NGUITools.AddChild(Scrollview ,temp);
				o.name = "charCell"+i;
				
				CharItemView item = o.GetComponent<CharItemView>();
				// Cell i gets job ID i+1 and Player's hero for that job, so list index and job ID
				// match until ReSort reorders the list.
				item.HeroData = Player.Instance.GetSpecificHero(i+1);
				item.JobID = i+1;
				item.UpdateView();

				m_charItemViewList.Add(item);

				
				UIEventListener.Get(o).onClick = onItemClick;
				
				o.transform.localPosition = new Vector3(-12,ITEM_HEIGHT * i*-1+48,0);
			}
		}

		UIEventListener.Get(UpgradeButton).onClick = onButtonUpgradeClick;
		UIEventListener.Get(FullUpgradeButton).onClick = onFullUpgradeButtonClick;
	}
    
	/// <summary>
	/// Clears focus on every cell before focusing the clicked one, so only one background shows. It
	/// then sends an analytics click event keyed by job ID (IDs outside 1 to 5 send none) and
	/// refreshes the button and attribute panels for the new hero.
	/// </summary>
	void onItemClick(GameObject obj)
	{		
		foreach(CharItemView item in m_charItemViewList)
		{
			item.Focus(false);
		}
		CharItemView viewItem = obj.GetComponent<CharItemView>();
		m_focusCharItemView = viewItem;
		m_focusCharItemView.Focus(true);

		switch (viewItem.HeroData.JobID)
		{
			case 1:	//zhuzhuxia
				SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_ZHUZHUXIA);
                break;
		    case 2:	//chaoren
		        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_CHAOREN);
		        break;
		    case 3:	//feifei
		        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_FEIFEI);
		        break;
		    case 4:	//daidai
		        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_DAIDAI);
		        break;
		    case 5:	//bobi
		        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_HERO_BOBI);
		        break;
		}

		UpdateButton();
		UpdateAttr();
	}

	/// <summary>
	/// Focuses the parent cell of the clicked child control first, then marks that cell selected
	/// and refreshes all cells.
	/// </summary>
	void onToggleClick(GameObject obj)
	{
		onItemClick(obj.transform.parent.gameObject); //要求点击了单选框，后隶属view也就选中了
		
		CharItemView viewItem = obj.transform.parent.GetComponent<CharItemView>();
		viewItem.Selected(true);

		UpdateCharItems();
	}


	void onButtonUpgradeClick(GameObject obj)
	{
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
		//buy
		if(m_buttonStates == ButtonStates.BuyCharacter)
		{
			// Price and currency come from the RoleskillTable row keyed by the focused cell's job
			// ID.
			RoleskillTable t = TableManager.GetTableData((int)TableID.RoleskillTableID,m_focusCharItemView.JobID) as RoleskillTable;
		    SDKManager.Instance.PayWay = "hero";

			// RMB short-circuits the check: the hero is activated without calling UseCoin. Other
			// currencies proceed only if UseCoin succeeds.
			if(t.buyCurrencyType == (int)MoneyType.RMB || CommonMethodMgr.UseCoin((MoneyType)t.buyCurrencyType,t.buyCurrencyNum)) 
			{
				Player.Instance.UpdateCharacterActive(m_focusCharItemView.JobID);

	            SDKManager.Instance.DoHeroEvent(m_focusCharItemView.JobID);

				// Refreshes the cells first, then UpdateButton, which moves m_buttonStates out of
				// BuyCharacter, then the attribute panel.
				UpdateCharItems();
				UpdateButton();
				UpdateAttr();

				WindowManager.OpenWindow((int)WindowType.BuyCharacterSucessWindow, m_focusCharItemView.JobID);

			    // Takes is cleared before adding, so the analytics event carries only this
			    // purchase, keyed by the job ID's entry in HEROS.
			    SDKManager.Takes.Clear();
			    SDKManager.Takes.Add(AnalyticsEvent.HEROS[m_focusCharItemView.JobID], 1);
                SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, t.buyCurrencyNum, SDKManager.Instance.BuyWay);
			}
		}
		//upgrades
		else if(m_buttonStates == ButtonStates.UpgradeCharacter)
		{
			// Cost type and amount are read from the hero's attributes, so they reflect the
			// current level.
			int cointype = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTTYPE);
			int coinnum = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTNUM);
            SDKManager.Instance.PayWay = "hero";
			if (CommonMethodMgr.UseCoin((MoneyType)cointype,coinnum))
			{
				Player.Instance.HeroUpdateLevel(m_focusCharItemView.HeroData.JobID,1);
				
				UpdateCharItems();
				UpdateButton();
				UpdateAttr();
					
			    // sendMsg runs 1.2 seconds later to broadcast the close messages for the three
			    // ChangeJob entries.
			    Invoke("sendMsg", 1.2f);
				m_focusCharItemView.PlayEffect();
				
				AudioManager.PlaySound(AudioEnum.Character_Upgrade, transform);
				
									
				SDKManager.Takes.Clear();
		        SDKManager.Takes.Add(AnalyticsEvent.BUY_LEVEL_Up, 1);

                string cointype2 = AnalyticsEvent.BUY_COIN;
				// Analytics labels the spend as diamonds only for Zuan; every other currency type
				// is labelled as coin.
				if (cointype == (int)MoneyType.Zuan)
				cointype2 = AnalyticsEvent.BUY_DIAM;
                SDKManager.Instance.BuyEventDic(cointype2, coinnum, SDKManager.Instance.BuyWay);
            }
		}
		else if(m_buttonStates == ButtonStates.MaxLevel)
		{
			
		}
	}

	/// <summary>
	/// Only the UpgradeCharacter mode acts, by starting the paid one-key upgrade; the other modes
	/// just play the click sound.
	/// </summary>
	void onFullUpgradeButtonClick(GameObject obj)
	{
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
		//buy
		if(m_buttonStates == ButtonStates.BuyCharacter)
		{
		}
		//upgrades
		else if(m_buttonStates == ButtonStates.UpgradeCharacter)
		{
            //购买 level 上去
		    doPay();
		}
		else if(m_buttonStates == ButtonStates.MaxLevel)
		{
			
		}
	}

    /// <summary>
    /// Removes any earlier subscription of relivePayRuc before adding it, then starts the SDK
    /// payment whose result arrives through the pay-result message.
    /// </summary>
    void doPay()
    {
        Messenger.RemoveListener<string, bool>((int)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
        Messenger.AddListener<string, bool>((int)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
        SDKManager.Instance.doPay("fulllv");

    }

    /// <summary>
    /// Ignores results for other products. For the matching product it unsubscribes, reports the
    /// outcome to analytics whether or not it succeeded, and raises the hero to level 50 only on
    /// success.
    /// </summary>
    void relivePayRuc(string product, bool suc)
    {
        if (product == "fulllv")
        {
            Messenger.RemoveListener<string, bool>((int)MessageID.MSG_PAY_RESULT_SUC, relivePayRuc);
            SDKManager.Instance.DoFullLevelEvent(m_focusCharItemView.HeroData.JobID, suc);
            if (!suc)
                return;
            int curLevel = Player.Instance.GetSpecificHero(m_focusCharItemView.HeroData.JobID).CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL);
            // Adds the gap to the cap, reading the level from Player's hero: a hero at level 12
            // gains 50 - 12 = 38 levels and lands on 50.
            Player.Instance.HeroUpdateLevel(m_focusCharItemView.HeroData.JobID, 50 - curLevel);

            UpdateCharItems();
            UpdateButton();
            UpdateAttr();

            Invoke("sendMsg", 1.2f);
            m_focusCharItemView.PlayEffect();

            AudioManager.PlaySound(AudioEnum.Character_Upgrade, transform);

        }
    }
	void sendMsg()
	{
        Messenger.Broadcast<int>((int)MessageID.MSG_COMMON_MAIN_UI_CLOSE, (int)WinType.ChangeJob1);
        Messenger.Broadcast<int>((int)MessageID.MSG_COMMON_MAIN_UI_CLOSE, (int)WinType.ChangeJob2);
        Messenger.Broadcast<int>((int)MessageID.MSG_COMMON_MAIN_UI_CLOSE,(int)WinType.ChangeJob3);
	}
	
	public void UpdateCharItems()
	{
		foreach(CharItemView item in m_charItemViewList)
		{
			item.UpdateView();
		}
	}
	
	/// <summary>
	/// Picks one of three modes from the focused hero: not enabled gives BuyCharacter, enabled
	/// below level 50 gives UpgradeCharacter, and anything else gives MaxLevel. It also sets the
	/// price text, currency icon, button positions and visibility.
	/// </summary>
	public void UpdateButton()
	{
		bool isActive = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE)>0;
		
		MaxLabel.SetActive(false);
		//buy
		if(!isActive)
		{
			m_buttonStates = ButtonStates.BuyCharacter;
			UpgradeButton.SetActive(true);
			UpgradeOrBuyLabel.text = Localization.Get("Buy");
			
			RoleskillTable t = TableManager.GetTableData((int)TableID.RoleskillTableID,m_focusCharItemView.JobID) as RoleskillTable;
			CoinNeed.text = t.buyCurrencyNum.ToString();
			int cointype = t.buyCurrencyType;
			
			// Currency types other than Zuan, Gold and RMB leave the previous icon in place.
			if(cointype == (int)MoneyType.Zuan)
				CoinSpr.spriteName = "commmon_img_zuan";
			else if(cointype == (int)MoneyType.Gold) 
				CoinSpr.spriteName = "commmon_img_gold";
            else if (cointype == (int)MoneyType.RMB)
				    CoinSpr.spriteName = "common_img_01_rmb";

		    int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(cointype);
			// The price turns red when the player holds less than the cost. RMB prices are never
			// compared against held money and stay white.
			if(playerMoneyNum<t.buyCurrencyNum&& cointype!=(int)MoneyType.RMB)
			{CoinNeed.color = Color.red;}
			else{CoinNeed.color = Color.white;}

			Vector3 originalPosition = UpgradeButton.transform.localPosition;
			Vector3 maxLabelPosition = MaxLabel.transform.localPosition;
			// Buy mode moves the single button to the max-label's x, because the full-upgrade
			// button is hidden.
			UpgradeButton.transform.localPosition = new Vector3(maxLabelPosition.x,originalPosition.y,originalPosition.z);
			
			FullUpgradeButton.SetActive(false);
		}
		//upgrades
		else
		{
			int level = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL);
			
			// 50 is the same level cap that relivePayRuc fills up to.
			if(level<50)  //Level
			{	
				m_buttonStates = ButtonStates.UpgradeCharacter;
				UpgradeButton.SetActive(true);
				UpgradeOrBuyLabel.text = Localization.Get("Upgrade");
				
				
				int cost = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTNUM);
				CoinNeed.text = cost.ToString();
				
				int cointype = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTTYPE);
				if(cointype == (int)MoneyType.Zuan)
					CoinSpr.spriteName = "commmon_img_zuan";
				else if(cointype == (int)MoneyType.Gold) 
					CoinSpr.spriteName = "commmon_img_gold";
                else if (cointype == (int)MoneyType.RMB)
					    CoinSpr.spriteName = "common_img_01_rmb";

			    int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(cointype);
				if(playerMoneyNum<cost && cointype!=(int)MoneyType.RMB)
				{CoinNeed.color = Color.red;}
				else{CoinNeed.color = Color.white;}


				RoleskillTable t = TableManager.GetTableData((int)TableID.RoleskillTableID,m_focusCharItemView.JobID) as RoleskillTable;
				// The one-key price comes from the job's table row, not from the hero's
				// attributes.
				UpgradeFullCost.text = t.oneKeyLvlUpCurrencyNum.ToString();


				Vector3 originalPosition = UpgradeButton.transform.localPosition;
				Vector3 maxLabelPosition = MaxLabel.transform.localPosition;
				// Upgrade mode shifts the button 120 to the left of the max-label's x, leaving
				// room for the full-upgrade button.
				UpgradeButton.transform.localPosition = new Vector3(maxLabelPosition.x-120,originalPosition.y,originalPosition.z);

				FullUpgradeButton.SetActive(true);
						
			}
			//max
			else
			{
				m_buttonStates = ButtonStates.MaxLevel;
				UpgradeButton.SetActive(false);
				MaxLabel.SetActive(true);

				FullUpgradeButton.SetActive(false);
			}
		}
	}


	/// <summary>
	/// Attributes are divided by ten and floored for display, so 257 attack shows as 25.
	/// </summary>
	public void UpdateAttr()
	{
		CharNameLabel.text = m_focusCharItemView.HeroData.CharacterAttribute.CharacterName;
		CharCurLevel.text = "lv."+m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL).ToString();
		
		int att = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK);
        int def = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE);
		int life = m_focusCharItemView.HeroData.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);
		
		CharAttackValue.text = Mathf.Floor(att/10.0f).ToString();
		CharDefenceValue.text = Mathf.Floor(def/10.0f).ToString();
		CharLifeValue.text = Mathf.Floor(life/10.0f).ToString();

		int job = m_focusCharItemView.HeroData.JobID;
        for (int i = 0; i < EquipIconList.Count; ++i)
		{
            // Slots 0 to 3 map to EquipmentPart values 1 to 4, and any later slot shows the Weapon
            // part.
            EquipmentPart part = i < 4 ? (EquipmentPart)(i + 1) : EquipmentPart.Weapon;
			Equipment equipment = ItemDataManager.Instance.GetCharacterEquip(job,part);
			
			EquipIconList[i].spriteName = equipment.Icon;
			(EquipIconList[i]	.transform.parent.gameObject.GetComponent<UISprite>() as UISprite).spriteName = CommonMethodMgr.GetItemFrameFromColor(equipment.Color);
            bool active = ItemDataManager.Instance.CheckCharacterEquip(job, part);
            EquipIconNewList[i].gameObject.SetActive(active);
		}

	    // Skills are indexed by icon slot, so the hero's skill list needs at least as many entries
	    // as SkillIconList.
	    List<SkillBaseAttr> skillattrs = SkillControl.Instance.GetHeroSkill(job);
		for(int i = 0;i<SkillIconList.Count;i++)
		{
			SkillIconList[i].spriteName = skillattrs[i].SkillTable.normal_icon_id;

			// Disabled skills are tinted black rather than hidden.
			if (skillattrs[i].IsEnable)
			SkillIconList[i].color = Color.white;
			else
			SkillIconList[i].color = Color.black;
			
			SkillIconNewList[i].gameObject.SetActive( skillattrs[i].IsCanUpgrade() );
		}
	}

    /// <summary>
    /// Orders heroes with a higher enabled value first, then higher job ID first. It returns 0 only
    /// when a hero is missing.
    /// </summary>
    private int ListSort(CharItemView CA, CharItemView CB)
	{
		Hero a = CA.HeroData, b = CB.HeroData;
        if (a == null || b == null)
			return 0;
        if (a.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) > b.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE))
			return -1;
        else if (a.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) < b.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE))
			return 1;
		else if(a.JobID > b.JobID)
			return -1;
		else
			return 1;
	}
    /// <summary>
    /// Sorts the cell list, then repositions the first five with the same y = 48 - 96*i layout as
    /// WindowInit, so list index 0 ends up at the top.
    /// </summary>
    private void ReSort()
    {
		m_charItemViewList.Sort(ListSort);
        for (int i = 0; i < 5;++i )
        {
			m_charItemViewList[i].transform.localPosition = new Vector3(-12, ITEM_HEIGHT * i*-1+48, 0);
        }
		UpdateCharItems();
    }

	public override void OnActive()
	{
		UpdateButton();
        base.OnActive();
	}
	public override void OnDeactive()
	{
        base.OnDeactive();
        // Hides the upgrade effect on all five cells when the window is deactivated.
        for (int i = 0; i < 5; ++i)
        {
            m_charItemViewList[i].StopEffect();
        }
	}
	
	/// <summary>
	/// Re-sorts the cells and focuses the top cell after sorting. With null args the window shows
	/// at full size with background and close button; with any args it shows at 0.85 scale without
	/// them.
	/// </summary>
	public override void OnOpen(object[] args)
	{
        base.OnOpen(args);
        ReSort();
        //Controls to Default item
        onItemClick(m_charItemViewList[0].gameObject);

		int fighting = Player.Instance.TotalFighting;
		
		if(args == null)
		{
			BackGrounds.SetActive(true);
			CloseButton.SetActive(true);
			this.gameObject.transform.localScale = Vector3.one;
		}
		else
		{	
			BackGrounds.SetActive(false);
			CloseButton.SetActive(false);
			this.gameObject.transform.localScale = new Vector3(0.85f,0.85f,0.85f);
		}
	}
	
	public override void OnClose() 
	{
        base.OnClose();
        if (SceneMapManager.GetSceneType() != SceneType.MainCity)
            return;
	}

    /// <summary>
    /// For GetMaxLevel values 2, 4 and 5 this checks guide IDs 5, 15 and 16; other values do
    /// nothing.
    /// </summary>
    private void checkGuide()
    {

        if (LevelManager.Instance.GetMaxLevel() == 2)
        {
            NewGuideManager.Instance.Check(5);
        }
        else if (LevelManager.Instance.GetMaxLevel() == 4)
        {
            NewGuideManager.Instance.Check(15);
        }
        else if (LevelManager.Instance.GetMaxLevel() == 5)
        {
            NewGuideManager.Instance.Check(16);
        }
    }
}

/*
 * Drives the equipment screen for one hero at a time. The character scroll view reports which
 * profession is centred, and the window then loads that hero's four equipment pieces, shows their
 * icons and fills a detail panel for one focused piece. FocusOnEquip fills the name, level,
 * attribute rows and power-up button from item data and tables, and records a ButtonStates value
 * that UpdateButton draws and ButtonsClick acts on. FocusProfession, FocusPart, CurEquipID and
 * ButtonState are shared by these methods, so FocusPart must be set before FocusOnEquip runs. A
 * successful power-up plays effects and re-runs FocusOnEquip with the item id passed to its
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class EquipWindow : WindowBase {

	public GameObject HeadButton;
	public GameObject ShoeButton;
	public GameObject ClothButton;
	public GameObject BeltButton;
	public GameObject PowerUpButton;
	public GameObject ButtonMaskSprite;
	public GameObject MaxLevelLabel;

    /// <summary>
    /// Marker that UpdateEquipIcon moves onto the button of the focused part.
    /// </summary>
    public GameObject EquipFocus;
	public GameObject BackGrounds;
	public GameObject CloseBtn;

	public CharacterScrollView Scrollview;

	/// <summary>
	/// FocusOnEquip indexes all four lists with the same row numbers, so they must be the same
	/// length, and it needs at least three rows when an item has all three attributes.
	/// </summary>
	public List<UILabel> CurAttrName;
	public List<UILabel> CurAttrValue;
	public List<UILabel> NextAttrName;
	public List<UILabel> NextAttrValue;
	public UILabel CurLevelLabel;
	public UILabel NextLevelLabel;

	public UILabel EquipNameLabel;
	public UILabel EquipLevelLabel;
	public UILabel EquipDetailLabel;

	public UILabel NotEnoughLevelLabel;
    public UILabel FCLabel;
	public UISprite EquipColorSprite;


	/// <summary>
	/// Profession shown in the panel, or -1 for none. CenterOnHead rebuilds the panel only when the
	/// centred profession differs from this value.
	/// </summary>
	int FocusProfession;
	/// <summary>
	/// Profession to centre the scroll view on at the next OnActive. Values of 0 or less mean there
	/// is no pending jump.
	/// </summary>
	int JumpProfession;
	EquipmentPart FocusPart;
	/// <summary>
	/// Flags set by FocusOnEquip and read by UpdateButton and ButtonsClick to decide what the
	/// power-up button shows and does.
	/// </summary>
	ButtonStates ButtonState;
	/// <summary>
	/// Item id currently in the detail panel. It is the id sent with a power-up request.
	/// </summary>
	int CurEquipID;
	
	// PowerUpEffect
	Effect PowerUpEffect;
	Effect FCUpEffect;
	
	// reduce getcomponent
	UISprite HeadRedPoint;
	UISprite ShoeRedPoint;
	UISprite ClothRedPoint;
	UISprite BeltRedPoint;
	UISprite CoinSprite;
	UILabel NumLabel;
	UILabel PowerUpLabel;

	/// <summary>
	/// Each value is a separate bit, so a money state can be OR-ed with NotActived. For example,
	/// Normal | NotActived is 3, and the checks test each bit with a mask.
	/// </summary>
	public enum ButtonStates
	{
		Normal = 1,
		NotActived = 2,
		NotEnoughGold = 4,
		NotEnoughZuan = 8,
		NotEnoughCharLevel = 16,
	}

	protected override void Awake()
	{
		base.Awake();
		// Both fields start at -1, meaning no profession is focused and no jump is pending.
		FocusProfession = -1;
		JumpProfession = -1;
		WindowInit();
	}

	/// <summary>
	/// Hooks the scroll view's centre callback and gives all five buttons one shared click handler,
	/// then caches child components by name. Each button must have these named children, or
	/// GetComponent is called on a null transform.
	/// </summary>
	void WindowInit()
	{
		Scrollview.objectOnCenter = CenterOnHead;
		UIEventListener.Get(HeadButton).onClick = ButtonsClick;
		UIEventListener.Get(ShoeButton).onClick = ButtonsClick;
		UIEventListener.Get(ClothButton).onClick = ButtonsClick;
		UIEventListener.Get(BeltButton).onClick = ButtonsClick;
		UIEventListener.Get(PowerUpButton).onClick = ButtonsClick;

		HeadRedPoint = HeadButton.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
		ShoeRedPoint = ShoeButton.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
		ClothRedPoint = ClothButton.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
		BeltRedPoint = BeltButton.transform.FindChild("RedPointSprite").GetComponent<UISprite>();
		CoinSprite = PowerUpButton.transform.FindChild("GoldSprite").GetComponent<UISprite>();
		NumLabel = PowerUpButton.transform.FindChild("NumLabel").GetComponent<UILabel>();
		PowerUpLabel = PowerUpButton.transform.FindChild("PowerUpLabel").GetComponent<UILabel>();
	}

	/// <summary>
	/// Refreshes the panel each time the window becomes active. A pending jump takes priority over
	/// redrawing the current focus.
	/// </summary>
	public override void OnActive ()
	{
		base.OnActive ();
		UIPanel pan = GetComponent<UIPanel>();
		pan.renderQueue = UIPanel.RenderQueue.StartAt;
		pan.startingRenderQueue = 2900;
		Scrollview.OnlyResetCharacters();
		if(JumpProfession>0)
		{
			// Resetting the focus means CenterOnHead treats the jumped-to profession as new and
			// rebuilds every icon, even if it is the same hero as before.
			FocusProfession = -1;

			Scrollview.CenterOnPro(JumpProfession);
			JumpProfession = -1;
		}
		else if(FocusProfession>0)
		{
			// No jump is pending, so the same profession and part are redrawn from current item
			// data.
			Equipment equipment = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, FocusPart);
			CheckEquipsRedPoint();
			FocusOnEquip(equipment.ItemID, FocusProfession);
		}
	}

	public override void OnDeactive ()
	{
		base.OnDeactive();
		// Hides any power-up effects so they are not still showing when the window is reactivated.
		if(PowerUpEffect != null)
		{
			PowerUpEffect.gameObject.SetActive(false);
		}
		if(FCUpEffect != null)
		{
			FCUpEffect.gameObject.SetActive(false);
		}
	}

	public override void OnOpen (params object[] args) 
	{
		base.OnOpen (args);
		// Every open queues profession 5 for the next OnActive, so the view starts on that hero
		// instead of the last one viewed.
		JumpProfession = 5;
		// With no arguments the window is standalone, with background and close button at full
		// scale. With any arguments it is shown at 0.85 scale without them.
		if(args == null)
		{
			BackGrounds.SetActive(true);
			CloseBtn.SetActive(true);
			this.gameObject.transform.localScale = Vector3.one;
		}
		else
		{
			BackGrounds.SetActive(false);
			CloseBtn.SetActive(false);
			this.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		}
	}

	public override void OnClose ()
	{
		base.OnClose ();
	}

	void checkGuide()
	{
		// The guide check runs only when LevelManager reports a maximum level of exactly 4.
		if(Singleton<LevelManager>.Instance.GetMaxLevel() == 4)
		{
			Singleton<NewGuideManager>.Instance.Check(7, 0f, 1);
		}
	}

	/// <summary>
	/// Shows each part's red point when CheckCharacterEquip returns true for that part of the
	/// focused profession.
	/// </summary>
	void CheckEquipsRedPoint()
	{
		BeltRedPoint.enabled = ItemDataManager.Instance.CheckCharacterEquip(FocusProfession, EquipmentPart.Belt);
		ClothRedPoint.enabled = ItemDataManager.Instance.CheckCharacterEquip(FocusProfession, EquipmentPart.Cloth);
		HeadRedPoint.enabled = ItemDataManager.Instance.CheckCharacterEquip(FocusProfession, EquipmentPart.Head);
		ShoeRedPoint.enabled = ItemDataManager.Instance.CheckCharacterEquip(FocusProfession, EquipmentPart.Shoe);
	}

	/// <summary>
	/// Callback from the scroll view when a profession is centred. It is ignored while the window
	/// is inactive or when the profession is already focused. Otherwise focus resets to the Head
	/// part and all four part icons are redrawn.
	/// </summary>
	void CenterOnHead(int Profession)
	{
		if(Actived)
		{
			if(Profession != FocusProfession)
			{
				FocusProfession = Profession;
				CheckEquipsRedPoint();
				Equipment headequip = ItemDataManager.Instance.GetCharacterEquip(Profession, EquipmentPart.Head);
				Equipment beltequip = ItemDataManager.Instance.GetCharacterEquip(Profession, EquipmentPart.Belt);
				Equipment clothequip = ItemDataManager.Instance.GetCharacterEquip(Profession, EquipmentPart.Cloth);
				Equipment shoeequip = ItemDataManager.Instance.GetCharacterEquip(Profession, EquipmentPart.Shoe);
				FocusPart = EquipmentPart.Head;
				FocusOnEquip(headequip.ItemID, Profession);
				UpdateEquipIcon(EquipmentPart.Head, headequip.ItemID, Profession);
				UpdateEquipIcon(EquipmentPart.Belt, beltequip.ItemID, Profession);
				UpdateEquipIcon(EquipmentPart.Cloth, clothequip.ItemID, Profession);
				UpdateEquipIcon(EquipmentPart.Shoe, shoeequip.ItemID, Profession);
			}
		}
	}

	/// <summary>
	/// Sets a part button's frame sprite from the item colour and its inner sprite from the item
	/// icon. When UpdateFocus is true it also moves the focus marker onto that button.
	/// </summary>
	void UpdateEquipIcon(EquipmentPart PType, int Equipid, int Profession, bool UpdateFocus=false)
	{
		Equipment equip = ItemDataManager.Instance.GetEquipFromID(Equipid);
		UISprite Btnsprite = null;
		UISprite Itemsprite = null;
		switch(PType)
		{
		case EquipmentPart.Belt:
			Btnsprite = BeltButton.transform.GetComponent<UISprite>();
			Itemsprite = BeltButton.transform.FindChild("ItemSprite").GetComponent<UISprite>();
			if(UpdateFocus)
			{
				EquipFocus.transform.localPosition = BeltButton.transform.localPosition;
			}
			break;
		case EquipmentPart.Cloth:
			Btnsprite = ClothButton.transform.GetComponent<UISprite>();
			Itemsprite = ClothButton.transform.FindChild("ItemSprite").GetComponent<UISprite>();
			if(UpdateFocus)
			{
				EquipFocus.transform.localPosition = ClothButton.transform.localPosition;
			}
			break;
		case EquipmentPart.Head:
			Btnsprite = HeadButton.transform.GetComponent<UISprite>();
			Itemsprite = HeadButton.transform.FindChild("ItemSprite").GetComponent<UISprite>();
			if(UpdateFocus)
			{
				EquipFocus.transform.localPosition = HeadButton.transform.localPosition;
			}
			break;
		case EquipmentPart.Shoe:
			Btnsprite = ShoeButton.transform.GetComponent<UISprite>();
			Itemsprite = ShoeButton.transform.FindChild("ItemSprite").GetComponent<UISprite>();
			if(UpdateFocus)
			{
				EquipFocus.transform.localPosition = ShoeButton.transform.localPosition;
			}
			break;
		default :
			break;
		}
		// An unknown item id or an unmatched part leaves both sprites as they were. The focus
		// marker may still have moved.
		if(equip!=null && Itemsprite!=null && Btnsprite!=null)
		{
			Btnsprite.spriteName = CommonMethodMgr.GetItemFrameFromColor(equip.Color);
			Itemsprite.spriteName = equip.Icon.ToString();
		}
	}


	/// <summary>
	/// Rebuilds the detail panel for one item. It fills the name, colours and description, then
	/// picks one of three button layouts (fully maxed, hero level too low, upgradable), then the
	/// attribute rows and the combat-power label.
	/// </summary>
	void FocusOnEquip(int Equipid, int Profession)
	{
		Equipment equip = ItemDataManager.Instance.GetEquipFromID(Equipid);
		// An unknown id returns early and leaves the panel, CurEquipID and ButtonState unchanged.
		if(equip == null)
			return;
		CurEquipID = Equipid;
		EquipNameLabel.text = equip.ItemName;
		List<Color> NameColor = CommonMethodMgr.GetEquipColor(Equipid);
		EquipNameLabel.gradientTop = NameColor[0];
		EquipNameLabel.gradientBottom = NameColor[1];
		EquipNameLabel.effectColor = NameColor[2];
		EquipDetailLabel.text = equip.ItemDescription;

		// The part that is highlighted comes from FocusPart, not from the item, so callers set
		// FocusPart first.
		UpdateEquipIcon(FocusPart, Equipid, Profession, true);

		EquipLevelLabel.text = "+" + equip.PowerUpLevel;
		EquipColorSprite.spriteName = "equip_level_mark_0" + equip.Color;
		EquipAttrs attrs = CommonMethodMgr.GetEquipAttrs(equip);
		Hero hero = Player.Instance.GetSpecificHero(Profession);
		// An item counts as fully maxed only at its max level with no NextID. At max level with a
		// NextID it takes the upgradable branch below.
		if(equip.PowerUpLevel == equip.MaxLevel && equip.NextID == 0)
		{
			PowerUpButton.SetActive(false);
			MaxLevelLabel.SetActive(true);
			NotEnoughLevelLabel.gameObject.SetActive(false);
			
			CurLevelLabel.text = Localization.Get("PowerUpLv") + equip.PowerUpLevel;
			NextLevelLabel.text = CurLevelLabel.text;
		}
		else if(hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL) <= equip.PowerUpLevel && hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 1)
		{
			// This branch applies only to enabled heroes whose level is not above the item's
			// power-up level. For example, a level 10 hero with a +10 item is blocked, and the
			// label asks for level 11.
			NotEnoughLevelLabel.gameObject.SetActive(true);
			PowerUpButton.SetActive(false);
			MaxLevelLabel.SetActive(false);
			
			string lv = Localization.Get("NotEnoughLevel");
			NotEnoughLevelLabel.text = lv.Replace("{0}", (equip.PowerUpLevel+1).ToString());
			CurLevelLabel.text = Localization.Get("PowerUpLv") + equip.PowerUpLevel;
			NextLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel+1);
		}
		else
		{
			// The price is read from the power-up table row for the next level. For example, a +4
			// item reads row 5.
			PowerUpButton.SetActive(true);
			MaxLevelLabel.SetActive(false);
			NotEnoughLevelLabel.gameObject.SetActive(false);
			
			CurLevelLabel.text = Localization.Get("PowerUpLv") + equip.PowerUpLevel;
			NextLevelLabel.text = Localization.Get("PowerUpLv") + (equip.PowerUpLevel + 1);

			// Button info
			EquippowerupTable pwrup = TableManager.GetTableData((int)TableID.EquippowerupTableID, equip.PowerUpLevel+1) as EquippowerupTable;

			// Type 1 is priced in gold. Any other type is treated as zuan. Both branches assign
			// ButtonState outright, which drops flags from the previous focus.
			if(pwrup.type == 1)
			{
				CoinSprite.spriteName = "commmon_img_gold";
				int GoldNumber = ItemDataManager.Instance.GetPlayerMoneyNum(pwrup.type);
				NumLabel.text = pwrup.num.ToString();
				
				if(GoldNumber >= pwrup.num)
				{
					ButtonState = ButtonStates.Normal;
				}
				else
				{
					ButtonState = ButtonStates.NotEnoughGold;
				}
			}
			else
			{
				CoinSprite.spriteName = "commmon_img_zuan";
				int ZuanNumber = ItemDataManager.Instance.GetPlayerMoneyNum(pwrup.type);
				NumLabel.text = pwrup.num.ToString();
				if(ZuanNumber >= pwrup.num)
				{
					ButtonState = ButtonStates.Normal;
				}
				else
				{
					ButtonState = ButtonStates.NotEnoughZuan;
				}
			}

			// For a disabled hero, NotActived is added on top of the money state. UpdateButton and
			// ButtonsClick test it first, so the button becomes a purchase of the hero.
			if(hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
			{
				ButtonState |= ButtonStates.NotActived;
			}
		}
		// Runs after all three branches. In the maxed and low-level branches the button is hidden
		// and ButtonState keeps its previous value.
		UpdateButton();


		// Present attributes fill rows from the top, and each absent one blanks the lowest unused
		// row. With three rows, Attack 0, Defense 50 and Hp 80 give: row 2 blanked, Defense "+5"
		// in row 0, Hp "+8" in row 1.
		int attrIndex = 0;
        int attrsize = CurAttrName.Count;
	    EquipTable singleEquip=	 TableManager.GetTableData((int)TableID.EquipTableID, Equipid) as EquipTable;
		if(attrs.Attack > 0)
		{
			CurAttrName[attrIndex].text = Localization.Get("Attack");
			NextAttrName[attrIndex].text = Localization.Get("Attack");
			// Stored values are ten times the shown value and are cut by integer division. For
			// example, Attack 1234 shows "+123".
			CurAttrValue[attrIndex].text = "+" + (attrs.Attack/10);
			if(equip.PowerUpLevel < equip.MaxLevel)
			{
				// Below max level, the next value adds one step of the table's addAtt for the
				// current id.
				NextAttrValue[attrIndex].text = "+" + ((attrs.Attack+singleEquip.addAtt)/10);
			}
			else if(equip.PowerUpLevel == equip.MaxLevel)
			{
				// At max level with a successor, the next value is the successor's base plus one
				// step.
				if(equip.NextID != 0)
				{
					EquipTable NextTable = TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID) as EquipTable;
						NextAttrValue[attrIndex].text = "+" + ((NextTable.baseAtt+NextTable.addAtt)/10);
				}
				else
				{
					// With no successor, the next column repeats the current value.
					NextAttrValue[attrIndex].text = CurAttrValue[attrIndex].text;
				}
			}
			attrIndex++;
		}
		else
		{
			// Clears the lowest row still available and shrinks the range, so later attributes
			// never write into it.
			CurAttrName[attrsize-1].text = string.Empty;
			NextAttrName[attrsize-1].text = string.Empty;
			CurAttrValue[attrsize-1].text = string.Empty;
			NextAttrValue[attrsize-1].text = string.Empty;
			attrsize--;
		}


		if(attrs.Defense > 0)
		{
			CurAttrName[attrIndex].text = Localization.Get("Defense");
			NextAttrName[attrIndex].text = Localization.Get("Defense");
			CurAttrValue[attrIndex].text = "+" + (attrs.Defense/10);
			if(equip.PowerUpLevel < equip.MaxLevel)
			{
				NextAttrValue[attrIndex].text = "+" + ((attrs.Defense+singleEquip.addDef)/10);
			}
			else if(equip.PowerUpLevel == equip.MaxLevel)
			{
				if(equip.NextID != 0)
				{
					EquipTable NextTable = TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID) as EquipTable;
						NextAttrValue[attrIndex].text = "+" + ((NextTable.baseDef+NextTable.addDef)/10);
				}
				else
				{
					NextAttrValue[attrIndex].text = CurAttrValue[attrIndex].text;
				}
			}
			attrIndex++;
		}
		else
		{
			CurAttrName[attrsize-1].text = string.Empty;
			NextAttrName[attrsize-1].text = string.Empty;
			CurAttrValue[attrsize-1].text = string.Empty;
			NextAttrValue[attrsize-1].text = string.Empty;
			attrsize--;
		}


		if(attrs.Hp > 0)
		{
			CurAttrName[attrIndex].text = Localization.Get("HP");
			NextAttrName[attrIndex].text = Localization.Get("HP");
			CurAttrValue[attrIndex].text = "+" + (attrs.Hp/10);
			if(equip.PowerUpLevel < equip.MaxLevel)
			{
				NextAttrValue[attrIndex].text = "+" + ((attrs.Hp+singleEquip.addHp)/10);
			}
			else if(equip.PowerUpLevel == equip.MaxLevel)
			{
				if(equip.NextID != 0)
				{
					EquipTable NextTable = TableManager.GetTableData((int)TableID.EquipTableID, equip.NextID) as EquipTable;
						NextAttrValue[attrIndex].text = "+" + ((NextTable.baseHp+NextTable.addHp)/10);
				}
				else
				{
					NextAttrValue[attrIndex].text = CurAttrValue[attrIndex].text;
				}
			}
			attrIndex++;
		}
		else
		{
			// Hp is the last attribute, so attrsize is not reduced here.
			CurAttrName[attrsize-1].text = string.Empty;
			NextAttrName[attrsize-1].text = string.Empty;
			CurAttrValue[attrsize-1].text = string.Empty;
			NextAttrValue[attrsize-1].text = string.Empty;
		}

        // The combat-power label is recomputed only when an attribute is positive. Otherwise it
        // keeps its previous text. The result is divided by ten like the attribute values.
        if (attrs.Attack > 0 || attrs.Defense > 0 || attrs.Hp > 0)
        {
            FCLabel.text = (CommonMethodMgr.GetFCFromAttrs(attrs.Attack, attrs.Defense, attrs.Hp) / 10).ToString();
        }
	}

	/// <summary>
	/// Sets the button text, price colour and currency sprite from ButtonState. Red marks a price
	/// the player cannot pay.
	/// </summary>
	void UpdateButton()
	{
		// Starts from white so a red colour from a previous focus does not carry over.
		NumLabel.color = Color.white;
		if((ButtonState & ButtonStates.NotActived) == ButtonStates.NotActived)
		{
			// The purchase price comes from the RoleskillTable row for the profession, not from
			// the item.
			RoleskillTable info = TableManager.GetTableData( (int)TableID.RoleskillTableID,FocusProfession ) as RoleskillTable;
			if(info.buyCurrencyNum > ItemDataManager.Instance.GetPlayerMoneyNum (info.buyCurrencyType))
			{
				NumLabel.color = Color.red;
			}
			else
			{
				NumLabel.color = Color.white;
			}
			NumLabel.text = info.buyCurrencyNum.ToString();
			PowerUpLabel.text = Localization.Get("Buy");
			// A currency type other than these three leaves the sprite as FocusOnEquip set it.
			if(info.buyCurrencyType == (int)MoneyType.Zuan)
			{
				CoinSprite.spriteName = "commmon_img_zuan";
			}
			else if(info.buyCurrencyType == (int)MoneyType.Gold)
			{
				CoinSprite.spriteName = "commmon_img_gold";
			}
			else if(info.buyCurrencyType == (int)MoneyType.RMB)
			{
				CoinSprite.spriteName="common_img_01_rmb";
			}
		}
		else
		{
			// For upgrades only the colour changes here. The price and currency sprite were
			// already set by FocusOnEquip.
			PowerUpLabel.text = Localization.Get("PowerUp");
			if((ButtonState & ButtonStates.NotEnoughGold) == ButtonStates.NotEnoughGold || (ButtonState & ButtonStates.NotEnoughZuan) == ButtonStates.NotEnoughZuan)
			{
				NumLabel.color = Color.red;
			}
		}
	}

	/// <summary>
	/// Callback from a successful power-up. It plays a sound, shows a burst below the focused
	/// part's button and a combat-power effect, then redraws the red points and the panel.
	/// </summary>
	void PowerUpSuccess(int equipid, int profession)
	{
		Vector3 StartPos;
		StartPos = new Vector3();
		switch (FocusPart)
		{
		case EquipmentPart.Belt:
				StartPos = BeltButton.transform.localPosition;
				break;
		case EquipmentPart.Cloth:
				StartPos = ClothButton.transform.localPosition;
				break;
		case EquipmentPart.Head:
				StartPos = HeadButton.transform.localPosition;
				break;
		case EquipmentPart.Shoe:
				StartPos = ShoeButton.transform.localPosition;
				break;
		default :
				break;
		}
		AudioManager.PlaySound(AudioEnum.Equipment_Upgrade,this.transform);
		if(PowerUpEffect == null)
		{
			// Placed 30 units below the focused button and parented to the window. Later successes
			// move and restart this same instance.
			PowerUpEffect = Effect.CreateEffect(8026025,
			                                    StartPos + new Vector3(0, -30, 0),
			                                    CommonMethodMgr.UIScaleFit,
			                                    new Vector3(0, 0, 0),
			                                    gameObject,
			                                    true);
		}
		else
		{
			PowerUpEffect.gameObject.SetActive(true);
			PowerUpEffect.transform.localPosition = StartPos + new Vector3(0, -30, 0);
			PowerUpEffect.ResetPlay();
		}
		
		if(FCUpEffect == null)
		{
			// Uses a fixed position. Later successes reactivate and restart it.
			FCUpEffect = Effect.CreateEffect(8026041,
			                                 new Vector3(0, -120, 0),
			                                 CommonMethodMgr.UIScaleFit,
			                                 new Vector3(0, 0, 0),
			                                 gameObject,
			                                 true);
		}
		else
		{
			FCUpEffect.gameObject.SetActive(true);
			FCUpEffect.ResetPlay();
		}
		CheckEquipsRedPoint();
		// FocusOnEquip with the id from the callback also makes that id the new CurEquipID.
		FocusOnEquip(equipid, profession);
	}

	/// <summary>
	/// Finds the clicked button by comparing GetHashCode against each button object. A part button
	/// sends an analytics click and refocuses only when it differs from the current part.
	/// </summary>
	void ButtonsClick(GameObject obj)
	{
		int ObjID = obj.GetHashCode();
		if(ObjID == HeadButton.GetHashCode())
		{
			if(FocusPart != EquipmentPart.Head)
			{
				
				Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_EQUIP_HEML);
				FocusPart = EquipmentPart.Head;
				Equipment headequip = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, FocusPart);
				FocusOnEquip(headequip.ItemID, FocusProfession);
			}
		}
		else if(ObjID == ShoeButton.GetHashCode())
		{
			if(FocusPart != EquipmentPart.Shoe)
			{
				Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_EQUIP_BOOT);
				FocusPart = EquipmentPart.Shoe;
				Equipment headequip = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, FocusPart);
				FocusOnEquip(headequip.ItemID, FocusProfession);
			}
		}
		else if(ObjID == ClothButton.GetHashCode())
		{
			if(FocusPart != EquipmentPart.Cloth)
			{
				Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_EQUIP_BREAST);
				FocusPart = EquipmentPart.Cloth;
				Equipment headequip = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, FocusPart);
				FocusOnEquip(headequip.ItemID, FocusProfession);
			}
		}
		else if(ObjID == BeltButton.GetHashCode())
		{
			if(FocusPart != EquipmentPart.Belt)
			{
				
				Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_EQUIP_BELT);
				FocusPart = EquipmentPart.Belt;
				Equipment headequip = ItemDataManager.Instance.GetCharacterEquip(FocusProfession, FocusPart);
				FocusOnEquip(headequip.ItemID, FocusProfession);
			}
		}
		else if(ObjID == PowerUpButton.GetHashCode())
		{
			// The power-up click is checked in this order: hero purchase, missing gold, missing
			// zuan, then the upgrade itself.
			if((ButtonState & ButtonStates.NotActived) == ButtonStates.NotActived)
			{
				//buy active
				RoleskillTable info = TableManager.GetTableData( (int)TableID.RoleskillTableID,FocusProfession ) as RoleskillTable;
                Singleton<SDKManager>.Instance.PayWay = "equip";
				if(CommonMethodMgr.UseCoin((MoneyType)info.buyCurrencyType, info.buyCurrencyNum))
				{
					Player.Instance.UpdateCharacterActive(FocusProfession);
					// After a purchase, the next OnActive recentres on this hero and rebuilds the
					// panel with the focus cleared.
					JumpProfession = FocusProfession;
                    Singleton<SDKManager>.Instance.DoHeroEvent(FocusProfession);
					WindowManager.OpenWindow((int)WindowType.BuyCharacterSucessWindow, FocusProfession);
                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.HEROS[FocusProfession], 1);
                    Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, info.buyCurrencyNum, Singleton<SDKManager>.Instance.BuyWay);
                }
			}
			else if((ButtonState & ButtonStates.NotEnoughGold) == ButtonStates.NotEnoughGold)
			{
                // When ShowPopup returns true, the not-enough-money window opens for the missing
                // currency. Otherwise the SDK purchase starts directly.
                if (Singleton<SDKManager>.Instance.ShowPopup())
                {
                    Singleton<SDKManager>.Instance.PayWay = "equip";
                    WindowManager.OpenWindow((int)WindowType.NotEnoughCoinWindow, MoneyType.Gold);
                }
                else
                {
                    Singleton<SDKManager>.Instance.BuyGoldMoney();
                }
			}
			else if((ButtonState & ButtonStates.NotEnoughZuan) == ButtonStates.NotEnoughZuan)
			{
                if (Singleton<SDKManager>.Instance.ShowPopup())
                {
                    Singleton<SDKManager>.Instance.PayWay = "equip";
                    WindowManager.OpenWindow((int)WindowType.NotEnoughCoinWindow, MoneyType.Zuan);
                }
                else
                {
                    Singleton<SDKManager>.Instance.BuyDiamodMoney();
                }
			}
			else if((ButtonState & ButtonStates.Normal) == ButtonStates.Normal)
			{
				// Sends the upgrade request for the displayed item. PowerUpSuccess runs as its
				// callback.
				ItemDataManager.Instance.EquipmentPowerUp(CurEquipID, FocusProfession, PowerUpSuccess);
			}
		}
	}

}

/*
 * Shows one fashion suit row in the shop and manages its buy and dress buttons for the hero of the
 * suit's job. Datainit reads the suit's EquipTable row and the player's owned Equipment. From
 * these it decides whether the suit is permanent, rented and current, expired or not owned, writes
 * the remaining time, and picks what the dress button does next. Clicks open the parent
 * ShopFashionPageCtrl's buy panel, or dress, try on or take off the suit by changing the hero's
 * Body equipment and current-fashion attribute. The page controller reads IsActive and GetFC to
 * total its labels.
 */
using UnityEngine;

public class ShopFashionItemInit : MonoBehaviour {

    /// <summary>
    /// NeverEnd and OnTime count as owned in IsActive, GetFC, ResetButtonState and the take-off
    /// branch; OutOfDate and None do not.
    /// </summary>
    public enum FashionState
    {
        NeverEnd = 0,
        OnTime,
        OutOfDate,
        None,
    }

    /// <summary>
    /// What the dress button does on its next click; SetButtonLabel shows the matching localized
    /// text.
    /// </summary>
    public enum BtnState
    {
        Dress = 0,
        TryOn,
        TakeOff,
    }

    public GameObject BuyBtn;
    public GameObject DressBtn;

    public UISprite ItemBGSprite;
    public UISprite ItemSprite;

    public UILabel ButtonLabel;
    public UILabel ItemNameLabel;
    public UILabel AttrLabel1;
    public UILabel AttrLabel2;
    public UILabel AttrLabel3;
    public UILabel TimeLabel;

    FashionState fashionstate = FashionState.None;
    BtnState btnstate;
    ShopfashionTable fashiontable;
    /// <summary>
    /// Found in Start with GetComponentInParent; buy clicks and the dress-button paths use it.
    /// </summary>
    ShopFashionPageCtrl pagectrl;
    /// <summary>
    /// Hero for the suit's JobID, looked up in Datainit; dress-button clicks change its Body
    /// equipment.
    /// </summary>
    Hero hero;

    void Start()
    {
        UIEventListener.Get(BuyBtn).onClick = ButtonClick;
        UIEventListener.Get(DressBtn).onClick = ButtonClick;
        fashionstate = FashionState.None;
        pagectrl = GetComponentInParent<ShopFashionPageCtrl>();

    }


    public void Datainit(ShopfashionTable table)
    {
        fashiontable = table;

        // fashiondata is null when the player does not have the suit, which leads to
        // FashionState.None and a TryOn button.
        Equipment fashiondata=ItemDataManager.Instance.GetEquipFromID(table.SuitID);
        EquipTable equiptable = TableManager.GetTableData((int)TableID.EquipTableID, table.SuitID) as EquipTable;
        ItemBGSprite.spriteName = CommonMethodMgr.GetItemFrameFromColor(equiptable.color);
        ItemSprite.spriteName = equiptable.icon.ToString();
        ItemNameLabel.text =equiptable.name;
        // Base stats are shown divided by ten with integer division, e.g. baseAtt 125 shows +12;
        // the bracketed hex codes are NGUI colour tags and [-] closes each one.
        AttrLabel1.text = "[8F4D0C]" + Localization.Get("Attack") + "[-][36C200]+" + (equiptable.baseAtt / 10).ToString() + "[-]";
        AttrLabel2.text = "[8F4D0C]" + Localization.Get("Defense") + "[-][36C200]+" + (equiptable.baseDef / 10).ToString() + "[-]";
        AttrLabel3.text = "[8F4D0C]" + Localization.Get("HP") + "[-][36C200]+" + (equiptable.baseHp / 10).ToString() + "[-]";

        hero=Player.Instance.GetSpecificHero(fashiontable.JobID);
        // The buy button is shown by default and hidden further down only for suits with a
        // negative TimeOut.
        SetButtonPosition(true);

        if (fashiondata != null)
        {
            fashiondata.CheckEquipActive();
            // A non-negative TimeOut is handled as a timed rental and a negative one as permanent.
            if (fashiondata.TimeOut >= 0)
            {
                System.DateTime startime=CommonMethodMgr.GetDateTimeBySeconds(fashiondata.TimeOut);

                System.TimeSpan timespan=CommonMethodMgr.GetTimeDifferenceValue(startime);

                // Duration is the absolute value, so timespan equals absspan exactly when the
                // difference is zero or positive.
                System.TimeSpan absspan=timespan.Duration();
                //如果时间是负的 就是大于当前时间
                if (timespan.Equals(absspan) )
                {
                    // Whole days at or above RentDays mark the rental as expired. If it is the
                    // hero's current fashion, the hero falls back to the job's default suit and
                    // stats are recalculated.
                    if(timespan.Days >= table.RentDays)
                    {
                        fashionstate=FashionState.OutOfDate;
						TimeLabel.text = string.Empty;
                        if (fashiondata.ItemID == hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID))
                        {
                            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, hero.RoleProperAttrTable.defaultSuit);
                            Player.Instance.CalculateCharacterAttr(fashiontable.JobID);
                        }
                        btnstate=BtnState.TryOn;
                    }
                    else
                    {
                        fashionstate = FashionState.OnTime;
                        // With more than one day left, the label shows remaining days minus one,
                        // e.g. RentDays 7 and 3 whole days gives 3. On the last day it shows 24
                        // minus the hour part, e.g. 5 hours gives 19.
                        if ((table.RentDays - timespan.Days) > 1)
                        {
							TimeLabel.text = (table.RentDays - timespan.Days - 1).ToString() + Localization.Get("VIP_Day") + Localization.Get("VIP_TimeOut");
                        }
                        else
                        {
							TimeLabel.text =(24-timespan.Hours).ToString() + Localization.Get("VIP_Hour")+Localization.Get("VIP_TimeOut");
                        }
                        if (fashiondata.ItemID == hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID))
                        {
                            btnstate = BtnState.TakeOff;
                        }
                        else
                        {
                            btnstate = BtnState.Dress;
                        }
                    }
                }
                else
                {
                    fashionstate = FashionState.OnTime;
					// For a negative difference the label adds its whole days to RentDays, e.g. -2
					// days with RentDays 7 shows 9.
					TimeLabel.text = (Mathf.Abs(timespan.Days) + table.RentDays).ToString() + Localization.Get("VIP_Day") + Localization.Get("VIP_TimeOut");
                    if (fashiondata.ItemID == hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID))
                    {
                        btnstate = BtnState.TakeOff;
                    }
                    else
                    {
                        btnstate = BtnState.Dress;
                    }
                }
            }
            else
            {
                // Permanent suits hide the buy button and centre the dress button.
                SetButtonPosition(false);
                fashionstate = FashionState.NeverEnd;
                TimeLabel.text = string.Empty;
                if (fashiondata.ItemID == hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID))
                {
                    btnstate = BtnState.TakeOff;
                }
                else
                {
                    btnstate = BtnState.Dress;
                }
            }
        }
        else
        {
            fashionstate = FashionState.None;
            TimeLabel.text = string.Empty;
            btnstate = BtnState.TryOn;
        }
        SetButtonLabel();
    }

    /// <summary>
    /// A visible buy button sits at y 24 above the dress button at y -29; otherwise the dress
    /// button moves to y 0. x is kept and z is set to 0.
    /// </summary>
    void SetButtonPosition(bool BuyButtonEnable)
    {
        if (BuyButtonEnable)
        {
            BuyBtn.SetActive(true);
            BuyBtn.transform.localPosition = new Vector3(BuyBtn.transform.localPosition.x, 24, 0);
            DressBtn.transform.localPosition = new Vector3(DressBtn.transform.localPosition.x, -29, 0);
        }
        else
        {
            BuyBtn.SetActive(false);
            DressBtn.transform.localPosition = new Vector3(DressBtn.transform.localPosition.x, 0, 0);
        }
    }

    void SetButtonLabel()
    {
        if (btnstate == BtnState.Dress)
        {
            ButtonLabel.text = Localization.Get("Dress");
        }
        else if (btnstate == BtnState.TakeOff)
        {
            ButtonLabel.text = Localization.Get("TakeOff");
        }
        else if (btnstate == BtnState.TryOn)
        {
            ButtonLabel.text = Localization.Get("TryOn");
        }
    }

    /// <summary>
    /// Only a TakeOff button changes: owned suits go back to Dress, others to TryOn. The hero's
    /// equipment is left alone; RefreshAllFashionButton uses this to clear the TakeOff state on
    /// every row.
    /// </summary>
    public void ResetButtonState()
    {
        if (btnstate == BtnState.TakeOff)
        {
            if (fashionstate == FashionState.NeverEnd || fashionstate == FashionState.OnTime)
            {
                btnstate = BtnState.Dress;
            }
            else
            {
                btnstate = BtnState.TryOn;
            }
            SetButtonLabel();
        }
    }

    /// <summary>
    /// Callback handed to the buy panel: reloads this row through Datainit so it picks up the new
    /// ownership, then updates the page totals.
    /// </summary>
    void BuyFashionClick(bool neverend)
    {
        pagectrl.RefreshAllFashionButton();
        Datainit(fashiontable);
        pagectrl.RefreshLabels();
    }

    /// <summary>
    /// Returns 1 or 0 so the page can sum the results into an owned count.
    /// </summary>
    public int IsActive()
    {
        if (fashionstate == FashionState.NeverEnd || fashionstate == FashionState.OnTime)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Fashion power counts only for owned suits; any other state gives 0.
    /// </summary>
    public int GetFC()
    {
        int fc = 0;
        if (fashionstate == FashionState.NeverEnd || fashionstate == FashionState.OnTime)
        {
            fc = CommonMethodMgr.GetFashionFC(fashiontable.SuitID);
        }
        
        return fc;
    }

    /// <summary>
    /// Only the buy button is matched by hash; every other click is taken as the dress button and
    /// dispatched on btnstate.
    /// </summary>
    public void ButtonClick(GameObject obj)
    {
        int objID=obj.GetHashCode();

        AudioManager.PlaySound(AudioEnum.Button, transform, 1.0f);
        if (objID == BuyBtn.GetHashCode())
        {
            pagectrl.OpenBuyPanel(fashiontable, fashionstate);
            // The panel's callback is reassigned on every open, so the panel reports back to the
            // row that opened it last.
            pagectrl.Panelinit.buyButtonClick = BuyFashionClick;
        }
        else if(btnstate == BtnState.Dress)
        {
            //穿上
            EquipTable equiptable = TableManager.GetTableData((int)TableID.EquipTableID, fashiontable.SuitID) as EquipTable;
            hero.AddOrUpdateEquipment(EquipmentPart.Body, equiptable.modelresource);
            // Dressing also records the suit as the current fashion; trying on only changes the
            // shown model.
            hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, equiptable.id);
            // Every active row is reset first, then this row is set to TakeOff, so it is the only
            // one showing TakeOff afterwards.
            pagectrl.RefreshAllFashionButton();
            btnstate = BtnState.TakeOff;
            SetButtonLabel();
        }
        else if (btnstate == BtnState.TryOn)
        {
            //点击试穿
            Singleton<SDKManager>.Instance.doEvent("cloths_"+ fashiontable.PlaceID + "_try");
            // PlaceID 1 to 3 each send their own click event; other values send only the event
            // above.
            if (fashiontable.PlaceID == 1)
            {
                Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_FASHION_FRIST);
            }
            else if (fashiontable.PlaceID == 2)
            {
                Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_FASHION_SECOND);
            }
            else if (fashiontable.PlaceID == 3)
            {
                Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_SHOP_FASHION_THRID);
            }
            EquipTable equiptable = TableManager.GetTableData((int)TableID.EquipTableID, fashiontable.SuitID) as EquipTable;
            hero.AddOrUpdateEquipment(EquipmentPart.Body, equiptable.modelresource);
            pagectrl.RefreshAllFashionButton();
            btnstate = BtnState.TakeOff;
            SetButtonLabel();
        }
        else if (btnstate == BtnState.TakeOff)
        {
            //脱下
            EquipTable equiptable = TableManager.GetTableData((int)TableID.EquipTableID, hero.RoleProperAttrTable.defaultSuit) as EquipTable;
            hero.AddOrUpdateEquipment(EquipmentPart.Body,equiptable.modelresource);
            // The current-fashion attribute is reset only for owned suits, since trying on never
            // set it; for a tried-on suit only the model reverts to the default suit.
            if (fashionstate == FashionState.NeverEnd || fashionstate == FashionState.OnTime)
            {
                hero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, hero.RoleProperAttrTable.defaultSuit);
            }
            ResetButtonState();
        }
    }
}

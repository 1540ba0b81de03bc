/*
 * Drives one character card in the shop. Datainit, called by ShopCharacterPageCtrl right after the
 * card is cloned, stores the table row, builds the character model, fills the stat and price
 * labels and sets the buy state. Start runs later and hooks the card's drag and buy button to the
 * parent page. ButtonClick charges or simply unlocks according to the row's currency type.
 * SetButtonState chooses between the buy button and the "already bought" marker from the hero's
 * enable attribute.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopCharacterPageItemInit : MonoBehaviour {

    public GameObject SpecialPrice;
    public GameObject AlreadyBought;
    public GameObject Buybutton;
    public GameObject YuanSprite;
    public UISprite BGSprite;
    public UISprite BuyCoinSprite;
    public UILabel ItemNameLabel;
    public UILabel BuyCoinLabel;
    public UILabel AttackLabel;
    public UILabel DefenseLabel;
    public UILabel HpLabel;

    /// <summary>
    /// This is set in Datainit from the row's job, and ButtonClick and SetButtonState depend on it.
    /// </summary>
    Hero hero;
    ShopCharacterPageCtrl pagectrl;
    ShopcharacterTable charactertable;
    GameObject heroobj;
	
    void Start () {
        UIDragCamera camera = GetComponent<UIDragCamera>();
        pagectrl=GetComponentInParent<ShopCharacterPageCtrl>();
        // Pointing this card's drag at the page's draggable camera means dragging anywhere on a
        // card scrolls the whole page.
        camera.draggableCamera=pagectrl.Draggable;
        UIEventListener.Get(Buybutton).onClick = ButtonClick;
	}

    public void ButtonClick(GameObject obj)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform); 
            // For currency types 1 and 2, payment goes through CommonMethodMgr.UseCoin; the hero
            // is unlocked only when that call returns true, and a failed charge changes nothing
            // here.
            if (charactertable.BuyCurrencyType == 1 || charactertable.BuyCurrencyType == 2)
            {
                Singleton<SDKManager>.Instance.PayWay = "shop";
                if (CommonMethodMgr.UseCoin((MoneyType)charactertable.BuyCurrencyType, charactertable.BuyCurrencyNum))
                {
                    Player.Instance.UpdateCharacterActive(hero.JobID);
                    // The analytics event list is cleared before this hero's entry is added, so it
                    // reports only this purchase.
                    SDKManager.Takes.Clear();
                    SDKManager.Takes.Add(AnalyticsEvent.HEROS[hero.JobID], 1);
                    Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_DIAM, charactertable.BuyCurrencyNum, AnalyticsEvent.SHOP_GUI, 1);
                    Singleton<SDKManager>.Instance.DoHeroEvent(hero.JobID);
                    WindowManager.OpenWindow(14,hero.JobID);
                    // The state is refreshed after the unlock, so this card switches to "already
                    // bought" straight away.
                    SetButtonState();
                }
            }
            else if(charactertable.BuyCurrencyType==3)
            {
                Player.Instance.UpdateCharacterActive(hero.JobID);
                WindowManager.OpenWindow(14,hero.JobID);
                SetButtonState();
            }
    }
    private string GetCharacterBackGround(int profession)
    {
        string SpriteTableContant = string.Empty;
        switch (profession)
        {
            case 1:
                SpriteTableContant = "shop_img_light_zhu";
                break;
            case 2:
                SpriteTableContant = "shop_img_light_qiang";
                break;
            case 3:
                SpriteTableContant = "shop_img_light_feifei";
                break;
            case 4:
                SpriteTableContant = "shop_img_light_dai";
                break;
            case 5:
                SpriteTableContant = "shop_img_light_bobi";
                break;
            default:
                break;
        }
        return SpriteTableContant;
    }
    public void Datainit(ShopcharacterTable table)
    {        
        // A null row leaves the card unfilled, and hero and charactertable stay unset.
        if (table==null) return;
        charactertable = table;
        RolepropertyTable tableData = TableManager.GetTableData((int)TableID.RolepropertyTableID, table.CharacterID) as RolepropertyTable;
        // The card's hero is picked by the job from the role-property table, not by the row's
        // CharacterID directly.
        hero = Player.Instance.GetSpecificHero((int)tableData.job);
        List<int> bodys=new List<int>();
        bodys.Add(table.showSuitID);
        bodys.Add(table.showWeaponID);
        heroobj=Avatar.Create(bodys,CharacterType.Hero,tableData.job);
        if (heroobj != null)
        {
            heroobj.transform.parent = this.gameObject.transform;
            heroobj.transform.localPosition = new Vector3(0,-140,-250);
            heroobj.transform.localRotation = Quaternion.Euler(0, 180, 0);              
            heroobj.transform.localScale = new Vector3(90, 90, 90);
            heroobj.SetActive(true);
        }

        // Each stat is shown divided by 10; for example, an atk of 250 shows as 25.
        AttackLabel.text = (tableData.atk / 10).ToString();
        DefenseLabel.text = (tableData.def / 10).ToString();
        HpLabel.text = (tableData.hp / 10).ToString();
        ItemNameLabel.text = tableData.name;
        BGSprite.spriteName = GetCharacterBackGround(tableData.job);
        BGSprite.MakePixelPerfect(); 
            // For Zuan or Gold prices the yuan sprite is hidden and the label moves to x = 15; for
            // RMB the sprite is shown and the label sits at x = 0. Any other type leaves the label
            // where it was.
            if (table.BuyCurrencyType==(int)MoneyType.Zuan||table.BuyCurrencyType==(int)MoneyType.Gold)
            {
                YuanSprite.SetActive(false);               
                 BuyCoinLabel.transform.localPosition=new Vector3(15f,BuyCoinLabel.transform.localPosition.y,BuyCoinLabel.transform.localPosition.z);
            }
            else if (table.BuyCurrencyType == (int)MoneyType.RMB)
            {
                YuanSprite.SetActive(true);
                BuyCoinLabel.transform.localPosition = new Vector3(0, BuyCoinLabel.transform.localPosition.y, BuyCoinLabel.transform.localPosition.z);
            }

        BuyCoinLabel.text = table.BuyCurrencyNum.ToString();
        BuyCoinSprite.spriteName = CommonMethodMgr.GetMoneyIcon((MoneyType)table.BuyCurrencyType);
        BuyCoinSprite.MakePixelPerfect();
        // The coin icon is centred on the label's line and moved left by half its own width plus
        // half the label's width. For example, a label at x = 15 with width 60 and an icon of
        // width 40 puts the icon at 15 - 20 - 30 = -35, directly left of a centre-pivoted label.
        BuyCoinSprite.transform.localPosition = new Vector3(BuyCoinLabel.transform.localPosition.x - (BuyCoinSprite.width / 2) - (BuyCoinLabel.width / 2), BuyCoinLabel.transform.localPosition.y, 0);
        SetButtonState();
    }
     
    public void SetButtonState()
    {
        // An enable attribute of 0 means the hero is not owned yet, so only the buy button shows;
        // any other value shows only the bought marker.
        if (hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
        {
            
            AlreadyBought.SetActive(false);
            Buybutton.SetActive(true);
        }
        else
        {
            AlreadyBought.SetActive(true);
            Buybutton.SetActive(false);
        }
    }
}

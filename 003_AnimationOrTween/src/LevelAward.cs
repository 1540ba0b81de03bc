/*
 * Panel for a section's three star-milestone chests. show takes the section's table row, saved
 * data and star total, works out how many chests are unlocked (at 12, 24 and 36 stars), fills the
 * progress bar and sets the chest sprites from the claimed states in sectionDat.getAwards. Setting
 * CurSelectBox moves the focus marker, lists the selected chest's drops and sets the claim button;
 * clicking a chest changes the selection. Claiming grants the drops, saves the claim through
 * LevelManager, plays that chest's effect and, after half a second, opens window 13 with the
 * granted items.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class LevelAward : MonoBehaviour
{
    private SectionTable sectionTable;
    private SectionDat sectionDat;
    /// <summary>
    /// Star total for the section; 36 fills the bar.
    /// </summary>
    private int star;

    public UISprite sliderSprite;
    public UISprite award1;
    public UISprite award2;
    public UISprite award3;
    public GameObject closeBtn;
    public GameObject getBtn;
    public GameObject selectFocus;
    public GameObject getLabelGO;
    public UILabel getLabel;
    public GameObject popBg;
    public List<ItemWindow> items = new List<ItemWindow>();
    /// <summary>
    /// Number of unlocked chests, from 0 to 3; show resets it before setCanGetNum because that
    /// method only increments it.
    /// </summary>
    private int canGetNum;
    /// <summary>
    /// Selected chest, 1 to 3; 0 hides the focus marker.
    /// </summary>
    private int curSelect = 1;

    public int CurSelectBox
    {
        get { return curSelect; }
        // Every assignment, including the one from setBoxState, refreshes the marker, the shown
        // items and the claim button together.
        set
        {
            curSelect = value;
            setSelectPos();
            setShowItem();
            setGetBtnState();
        }
    }

    /// <summary>
    /// Drops of the selected chest, replaced only when that chest's drop id is positive;
    /// getBtnClick grants whatever list it holds.
    /// </summary>
    private List<DropManager.DropItem> curDrops = null;
    private Effect getEffect1;
    private Effect getEffect2;
    private Effect getEffect3;
    private List<ItemCell> itemCellList = new List<ItemCell>();

    void Awake()
    {
        UIEventListener.Get(getBtn).onClick += getBtnClick;
        UIEventListener.Get(closeBtn).onClick += closeBtnClick;
        UIEventListener.Get(award1.gameObject).onClick += awardClick;
        UIEventListener.Get(award2.gameObject).onClick += awardClick;
        UIEventListener.Get(award3.gameObject).onClick += awardClick;

        // One effect per chest, parented to that chest and hidden until it is claimed.
        getEffect1 = Effect.CreateEffect(8026029, Vector3.zero, CommonMethodMgr.UIScaleFit, Vector3.zero, award1.gameObject, true);
        getEffect2 = Effect.CreateEffect(8026029, Vector3.zero, CommonMethodMgr.UIScaleFit, Vector3.zero, award2.gameObject, true);
        getEffect3 = Effect.CreateEffect(8026029, Vector3.zero, CommonMethodMgr.UIScaleFit, Vector3.zero, award3.gameObject, true);
        SetEffectActive();
    }

    void OnDestroy()
    {
        // Removes the same handlers Awake added.
        UIEventListener.Get(getBtn).onClick -= getBtnClick;
        UIEventListener.Get(closeBtn).onClick -= closeBtnClick;
        UIEventListener.Get(award1.gameObject).onClick -= awardClick;
        UIEventListener.Get(award2.gameObject).onClick -= awardClick;
        UIEventListener.Get(award3.gameObject).onClick -= awardClick;
    }

    public void show(SectionTable st, SectionDat sd, int star)
    {
        gameObject.SetActive(true);
        AudioManager.PlaySound(AudioEnum.OpenWindow, transform);
        sectionTable = st;
        sectionDat = sd;
        this.star = star;
        canGetNum = 0;
        setCanGetNum();
        setSlide();
        setBoxState();
        SetEffectActive();
    }

    private void SetEffectActive()
    {
        getEffect1.gameObject.SetActive(false);
        getEffect2.gameObject.SetActive(false);
        getEffect3.gameObject.SetActive(false);
    }

    public void hide()
    {
        Singleton<LevelManager>.Instance.CloseAwardPanel();
        gameObject.SetActive(false);
        AudioManager.PlaySound(AudioEnum.CloseWindow, transform.parent);
    }

    public void setCanGetNum()
    {
        // Example: 30 stars passes the first two checks, giving 2; 36 stars gives 3.
        if (star >= 12)
            canGetNum++;
        if (star >= 24)
            canGetNum++;
        if (star == 36)
            canGetNum++;
    }

    public void setSlide()
    {
        // Float division, so 18 stars fills half the bar.
        float fill = star / 36.0f;
        sliderSprite.fillAmount = fill;
    }

    public void setBoxState()
    {
        //State:0 √ 1 born_1已取 2 born_2已取 3 born_3已取

        string award1Img = "battle_img_treasure_01_c";
        string award2Img = "battle_img_treasure_02_c";
        string award3Img = "battle_img_treasure_03_c";

        // Each getAwards entry is the number of a claimed chest, 1 to 3; cur ends as the highest
        // claimed number.
        int cur = 0;
        for (int i = 0; i < sectionDat.getAwards.Count; ++i)
        {
            int state = sectionDat.getAwards[i];
            if (state == 1)
            {
                award1Img = "battle_img_treasure_01_o";
            }
            else if (state == 2)
            {
                award2Img = "battle_img_treasure_02_o";
            }
            else if (state == 3)
            {
                award3Img = "battle_img_treasure_03_o";
            }

            if (cur < state)
            {
                cur = state;
            }
        }

        award1.spriteName = award1Img;
        award2.spriteName = award2Img;
        award3.spriteName = award3Img;

        // Selects the chest after the highest claimed one, or keeps 3. For example, claims {1, 2}
        // select 3, no claims select 1, and claim {3} keeps 3. The chosen chest may still be
        // locked, in which case the button shows NotReach.
        CurSelectBox = cur < 3 ? cur + 1 : cur; ;

    }

    private void setSelectPos()
    {
        if (curSelect == 0)
        {
            selectFocus.SetActive(false);
        }
        else if (curSelect == 1)
        {
            selectFocus.SetActive(true);
            // The three chests use fixed x offsets of -102, 100 and 318, and the marker's current
            // y is kept.
            selectFocus.transform.localPosition = new Vector3(-102, selectFocus.transform.localPosition.y, 0);
        }
        else if (curSelect == 2)
        {
            selectFocus.SetActive(true);
            selectFocus.transform.localPosition = new Vector3(100, selectFocus.transform.localPosition.y, 0);
        }
        else if (curSelect == 3)
        {
            selectFocus.SetActive(true);
            selectFocus.transform.localPosition = new Vector3(318, selectFocus.transform.localPosition.y, 0);
        }
    }

    private void setShowItem()
    {
        int dropid = 0;

        if(curSelect == 1)
        {
            dropid = sectionTable.award12;
        }
        else if(curSelect == 2)
        {
            dropid = sectionTable.award24;
        }
        else if(curSelect == 3)
        {
            dropid = sectionTable.award36;
        }

        if (dropid > 0)
        {
            curDrops = DropManager.Instance.GetDrop(dropid);
            int dropCount = curDrops.Count;
            // Up to four ItemWindows are filled, so items must hold at least four entries; unused
            // windows are hidden.
            for (int i = 0; i < 4; i++)
            {
                if ( i < dropCount)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].init(curDrops[i].ID, true, true, curDrops[i].Num);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void setGetBtnState()
    {
        //State:0 √ 1 born_1已取 2 born_2已取 3 born_3已取
        if (curSelect > canGetNum)
        {
            getBtn.SetActive(false);
            getLabelGO.SetActive(true);
            getLabel.text = Localization.Get("NotReach");
        }
        else
        {
            // An unlocked chest counts as claimed if its number appears in getAwards.
            for (int i = 0; i < sectionDat.getAwards.Count; ++i)
            {
                int state = sectionDat.getAwards[i];
                if (curSelect == state)
                {
                    getBtn.SetActive(false);
                    getLabelGO.SetActive(true);
                    getLabel.text = Localization.Get("HaveGet");
                    return;
                }
            }
            getBtn.SetActive(true);
            getLabelGO.SetActive(false);
        }
    }

    void getBtnClick(GameObject go)
    {

        AudioManager.PlaySound(AudioEnum.Button, transform);
        Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_BATTLE_REWARD);

        // curDrops stays null until a chest with a positive drop id is selected.
        if (curDrops != null)
        {
            // Both the reused item list and SDKManager.Takes are cleared, so the reward window and
            // the analytics report cover only this claim.
            itemCellList.Clear();
            SDKManager.Takes.Clear();
            for (int i = 0; i < curDrops.Count; i++)
            {
                int id = curDrops[i].ID;
                // Entries with an id of 0 or less are skipped rather than granted.
                if (id > 0)
                {
                    ItemDataManager.Instance.AddAllItemByID(id, curDrops[i].Num);
                    ItemCell itemCell = new ItemCell(id,curDrops[i].Num);
                    itemCellList.Add(itemCell);

                    SDKManager.Takes.Add(AnalyticsEvent.ITEMS[id], curDrops[i].Num);
                }
            }

            // The claim is saved after the items are granted; the button is hidden straight
            // afterwards.
            Singleton<LevelManager>.Instance.SaveGetAward(sectionDat, curSelect);
            Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_ACHIEVE_REWARD, 1, AnalyticsEvent.LV_CHOOSE_GUI, 1);

            getBtn.SetActive(false);
            getLabelGO.SetActive(true);
            getLabel.text = Localization.Get("HaveGet");

            if (curSelect == 1)
            {
                award1.spriteName = "battle_img_treasure_01_o";
                getEffect1.gameObject.SetActive(true);
                getEffect1.Play();
            }
            else if (curSelect == 2)
            {
                award2.spriteName = "battle_img_treasure_02_o";
                getEffect2.gameObject.SetActive(true);
                getEffect2.Play();
            }
            else if (curSelect == 3)
            {
                award3.spriteName = "battle_img_treasure_03_o";
                getEffect3.gameObject.SetActive(true);
                getEffect3.Play();
            }
            // The half-second delay lets the chest effect play before the reward window opens.
            TimerManager.StartTimer(ShowItemList, 0.5f);

        }
    }

	private void ShowItemList()
	{
        WindowManager.OpenWindow(13, new object[] { itemCellList });
	}

    void closeBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform.parent);
        // hide also tells LevelManager that the award panel closed.
        hide();
    }

    void awardClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform);
        if (go == award1.gameObject)
        {
            CurSelectBox = 1;
        }
        else if (go == award2.gameObject)
        {
            CurSelectBox = 2;
        }
        else if (go == award3.gameObject)
        {
            CurSelectBox = 3;
        }
    }
}

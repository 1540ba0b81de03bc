/*
 * Handles the panel that shows current power against maximum stamina and lets the player use item
 * 1041210. Awake sets the fixed texts, reads the item description from the prop table and hooks up
 * the buttons. Open shows the panel and refreshes the power label and item slot. The use button
 * consumes one item through ItemUseManager, refreshes on success, and then closes the strength
 * window.
 */
using UnityEngine;

public class StrengthUsePanel : MonoBehaviour
{
    public GameObject CloseBtn;
    public GameObject UseBtn;
    public UILabel TipLabel;
    public UILabel PromtLabel;
    public UILabel CurPowerLabel;

    public UILabel UseBtnLabel;
     public UILabel ItemDes;
    public ItemWindow itemWindow;

    void Awake()
    {
        TipLabel.text = Localization.Get("Strength_Use_Tip");
        PromtLabel.text = Localization.Get("Strength_Use_Prompt");
        UseBtnLabel.text = Localization.Get("Strength_Use_Use");
        // This is read once in Awake, so the description label keeps the text the table held at
        // that moment.
        PropTable configData = TableManager.GetTableData((int)TableID.PropTableID, 1041210) as PropTable;
        ItemDes.text = configData.detail;
        UIEventListener.Get(UseBtn).onClick += UseBtnClick;
        UIEventListener.Get(CloseBtn).onClick += CloseBtnClick;
    }

    void Init()
    {
        UpdateCurPowerLabel();
        CommonItem item = ItemDataManager.Instance.GetItemFromID(1041210);
        // itemWindow gets its first count here; later changes reach it only through UpdateNum in
        // UpdateBangItem.
        itemWindow.init(1041210, false, true, item.ItemCount);
    }

    public void UpdateDate()
    {
        UpdateCurPowerLabel();
        UpdateBangItem();
    }

    void UpdateCurPowerLabel()
    {
        // The text is the current Power amount, a slash, then MaxStamina; for example, 35 power
        // with a 120 cap gives 35/120.
        string cur = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power) + "/" + Player.Instance.MaxStamina;
        CurPowerLabel.text = Localization.Get("Strength_Use_Cur_Power") + cur;
    }

    void UpdateBangItem()
    {
        CommonItem item = ItemDataManager.Instance.GetItemFromID(1041210);
        itemWindow.UpdateNum(item.ItemCount);
        // Only the button text changes when the count reaches zero. The click handler stays hooked
        // up and deals with the empty case itself.
        if (item.ItemCount <= 0)
        {
            UseBtnLabel.text = Localization.Get("Strength_Use_Done");
        }
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        Init();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void UseBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, this.transform);
        CommonItem item = ItemDataManager.Instance.GetItemFromID(1041210);
        // With no items left, the click closes the window without calling UseItem.
        if (item.ItemCount <= 0)
        {
            Singleton<StrengthManager>.Instance.CloseWindow();
            return;
        }
        bool result = ItemUseManager.UseItem(1041210,1);
        if (result)
        {
            UpdateDate();
        }

        // Reached whether or not UseItem returned true.
        Singleton<StrengthManager>.Instance.CloseWindow();
    }

    void CloseBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, this.transform);
        Singleton<StrengthManager>.Instance.CloseWindow();
    }
}

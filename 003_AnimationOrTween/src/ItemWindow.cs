/*
 * Fills one slot from the equipment table when ItemFactory classes the id as equipment and from
 * the prop table otherwise, then shows or hides the name and count labels; UpdateNum alone
 * refreshes the count.
 */
using UnityEngine;

/// <summary>
/// One item slot: icon, colour frame, name and count of a prop (id 1xxxxxx) or equipment (2xxxxxx).
/// </summary>
public class ItemWindow : MonoBehaviour
{
    public UISprite Icon;
    public UISprite Frame;
    public UILabel Name;
    public UILabel Num;

    public void init(int itemId, bool showName, bool showNum, int num = 0)
    {
        if (ItemFactory.GetTypeById(itemId) == ItemType.Equipment)
        {
            EquipTable et = TableManager.GetTableData((int)TableID.EquipTableID, itemId) as EquipTable;
            Show(et.icon, et.name, et.color);
        }
        else
        {
            PropTable pt = TableManager.GetTableData((int)TableID.PropTableID, itemId) as PropTable;
            Show(pt.icon, pt.name, pt.color);
        }
        Name.gameObject.SetActive(showName);
        Num.gameObject.SetActive(showNum);
        // The count defaults to 0, so a caller that leaves out num gets the text 0, which stays
        // hidden when showNum is false.
        UpdateNum(num);
    }

    public void UpdateNum(int num)
    {
        Num.text = num.ToString();
    }

    private void Show(string icon, string name, int color)
    {
        Icon.spriteName = icon;
        Frame.spriteName = CommonMethodMgr.GetItemFrameFromColor(color);
        Name.text = name;
    }
}

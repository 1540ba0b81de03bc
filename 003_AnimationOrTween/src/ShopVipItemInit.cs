/*
 * Fills one reward cell from the prop table row for id: its icon, a frame chosen from the prop's
 * colour, its name and the count. An unknown id leaves the cell unchanged.
 */
using UnityEngine;

public class ShopVipItemInit : MonoBehaviour
{
	public UISprite ItemSprite;

	public UISprite ItemFrame;

	public UILabel NameLabel;

	public UILabel NumLabel;

	public void Datainit(int id, int num)
	{
		PropTable propTable = TableManager.GetTableData((int)TableID.PropTableID, id) as PropTable;
		if (propTable != null)
		{
			ItemSprite.spriteName = propTable.icon;
			ItemFrame.spriteName = CommonMethodMgr.GetItemFrameFromColor(propTable.color);
			NameLabel.text = propTable.name;
			NumLabel.text = num.ToString();
		}
	}
}

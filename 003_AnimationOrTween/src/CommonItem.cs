/*
 * Holds an inventory item's display data, copied from the PropTable row for its ID at
 * construction, alongside the ID and count set on ItemBase. The parameterless constructor leaves
 * every field at its default. Clone returns a shallow copy, and UpdateCommonItemNum adjusts the
 * count by a signed delta, clamping the result at zero.
 */
using Cmd;
using UnityEngine;

public class CommonItem : ItemBase
{
    private string m_ItemName;					//名字
    private string m_ItemDescription;			//描述
    private int m_ItemColor;					//颜色
    private int m_ItemMaxNum;					//最大个数
    private string m_ItemIcon;					//图片
    private int m_ItemEffectType;				//使用效果类型 0不可使用 1增加经验值
    private int m_ItemParameterEffect;			//使用后参数效果

    public CommonItem()
    {
    }

    /// <summary>
    /// Requires a PropTable row for id, and the count defaults to 1. The icon is stored as the
    /// string form of the table value.
    /// </summary>
    public CommonItem(int id, int num = 1)
    {
        PropTable t = TableManager.GetTableData((int)TableID.PropTableID,id) as PropTable;
        ItemID = id;
        ItemCount = num;
        m_ItemName = t.name;
        m_ItemDescription = t.detail;
        m_ItemColor = t.color;
        m_ItemMaxNum = t.maxnum;
        m_ItemIcon = t.icon.ToString();
        m_ItemEffectType = t.effecttype;
        m_ItemParameterEffect = t.parametereffect;
    }

    public string ItemName
    {
        get { return m_ItemName; }
    }

    public string ItemDescription
    {
        get { return m_ItemDescription; }
    }

    public int ItemColor
    {
        get { return m_ItemColor; }
    }

    public int ItemMaxNum
    {
        get { return m_ItemMaxNum; }
    }

    public string ItemIcon
    {
        get { return m_ItemIcon; }
    }

    public int ItemEffectType
    {
        get { return m_ItemEffectType; }
    }

    public int ItemParameterEffect
    {
        get { return m_ItemParameterEffect; }
    }

    public CommonItem Clone
    {
        // MemberwiseClone copies fields shallowly, so any reference fields are shared with the
        // original.
        get { return MemberwiseClone() as CommonItem; }
    }

    public void UpdateCommonItemNum(int num)
    {
        // Example: a count of 3 with num -5 gives -2, which is clamped to 0. There is no upper
        // clamp against ItemMaxNum.
        ItemCount += num;
        if (ItemCount < 0)
        {
            ItemCount = 0;
        }
    }
}

/*
 * Holds a character's integer attributes keyed by attribute id, and SetAttribute replaces or adds
 * values. Once the first guide level is finished, a rise in max health, attack or defence first
 * shows a tip with the player's current totals.
 */
using System.Collections.Generic;

public class CharacterAttr
{
    // 基础跑步移动速度
    public const int BaseMoveSpeed = 7;
    private int m_nextime;
    // 基础数据(只存psot，一体化)
    public Dictionary<int, int> AttrMap = new Dictionary<int, int>();
    public string CharacterName;
    // 属性来源
    private CharacterBase m_character;

    public CharacterAttr()
    {
        ClearAttrData();
    }

    public CharacterAttr(CharacterBase character)
    {
        m_character = character;
        ClearAttrData();
    }

    public CharacterBase Character
    {
        get { return m_character; }
        set { m_character = value; }
    }

    // 初始化属性
    public virtual void InitAttr(int attrId) { }

    /// <summary>
    /// Each check compares against the old stored value, so a tip appears only for an id already
    /// present and only when the new value is higher.
    /// </summary>
    public virtual void SetAttribute(int id, int value)
    {
        if (Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish)
        {
            if (id == (int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX && AttrMap.ContainsKey(id) && value > AttrMap[id])
            {
                Singleton<AnimationTipManager>.Instance.CreateTipHp(Player.Instance.GetAllHP());
            }
            if (id == (int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK && AttrMap.ContainsKey(id) && value > AttrMap[id])
            {
                Singleton<AnimationTipManager>.Instance.CreateTipGJ(Player.Instance.GetAllGJ());
            }
            if (id == (int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE && AttrMap.ContainsKey(id) && value > AttrMap[id])
            {
                Singleton<AnimationTipManager>.Instance.CreateTipFY(Player.Instance.GetAllFY());
            }
        }
        if(AttrMap.ContainsKey(id))
        {
            AttrMap[id] = value;
        }
        else
        {
            AttrMap.Add(id,value);
        }
    }
    /// <summary>
    /// Missing ids read as 0, so an unset attribute and a zero value look the same.
    /// </summary>
    public int GetValue(int type)
    {
        int value;
        if(AttrMap.TryGetValue(type,out value))
        {
            return value;
        }
        else
        {
            return 0;
        }
    }
    public void ClearAttrData()
    {
        AttrMap.Clear();
    }
}

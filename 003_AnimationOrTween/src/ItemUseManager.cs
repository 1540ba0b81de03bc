/*
 * Consumes common items from the inventory and applies their effect, choosing the effect by each
 * item's ItemEffectType.
 */
using System;
public class ItemUseManager
{
    public ItemUseManager()
    { }
    /// <summary>
    /// Looks up the player's entry by id; an id the player does not own gives null and therefore
    /// false.
    /// </summary>
    public static bool UseItem(int id, int num = 1)
    {
        CommonItem citem = ItemDataManager.Instance.GetItemFromID(id);
        return UseItem(citem, num);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    /// <param name="item">物品</param>
    /// <param name="num">使用数量</param>
    public static bool UseItem(CommonItem item, int num = 1)
    {
        if (item == null || item.ItemCount < num || num < 1)
        {
            return false;
        }
        switch (item.ItemEffectType)
        {
            case (int)ItemEffectType.GetStrength:
                {
                    UseReStrength(item, num);
                    break;
                }
            case (int)ItemEffectType.GetBigSkill:
                {
                    UseReBigSkill(item, num);
                    break;
                }
            case (int)ItemEffectType.GetHP:
                {
                    // HP items are consumed here before healing, while strength items are consumed
                    // inside UseReStrength.
                    ItemDataManager.Instance.AddItemByID(item.ItemID, -num);
                    UseReHP(item, num);
                    break;
                }
        }
        return true;
    }
    /// <summary>
    /// 获得体力值
    /// </summary>
    /// <param name="item">物品</param>
    /// <param name="num">获得数量</param>
    public static void UseReStrength(CommonItem item, int num)
    {
        ItemDataManager.Instance.AddItemByID(item.ItemID, -num);
        // Adds ItemParameterEffect times num to the Power balance; effect 20 with num 3 adds 60.
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, item.ItemParameterEffect * num);
    }

    public static void UseReBigSkill(CommonItem item, int num)
    { }

    public static void UseReHP(CommonItem item, int num)
    {
        int hp = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP);
        int maxhp = Player.Instance.CurHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX);
        // Heals only the current hero and caps the result at the maximum: hp 80, effect 50 and max
        // 100 give 100.
        int newHP = hp + item.ItemParameterEffect * num;
        if (newHP > maxhp)
            newHP = maxhp;

        Player.Instance.CurHero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, newHP);
    }
}

/// <summary>
/// Builds CommonItem and Equipment objects from an id and counts, both for new inventory entries
/// and when saved data is loaded, and classifies an id by its first decimal digit.
/// </summary>
public class ItemFactory
{

    public static CommonItem CreatItemByID(int id, int num = 1)
    {
        CommonItem citem = new CommonItem(id, num);
        return citem;

    }

    public static Equipment CreatEquipByID(int id, int poweruplevel = 1, int refinelevel = 0, int timeout = 0)
    {
        Equipment equip = new Equipment(id, poweruplevel, refinelevel, timeout);
        return equip;
    }

    /// <summary>
    /// 1044310 starts with 1 and gives Prop, 2061110 gives Equipment, and any other leading digit
    /// gives Other.
    /// </summary>
    public static ItemType GetTypeById(int id)
    {
        string idstr = id.ToString();
        int iteminteger = int.Parse(idstr[0].ToString());
        switch (iteminteger)
        {
            case 1:
                {
                    return ItemType.Prop;

                }
            case 2:
                {
                    return ItemType.Equipment;

                }
            default:
                {
                    return ItemType.Other;
                }
        }

    }

}

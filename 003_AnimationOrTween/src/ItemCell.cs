/// <summary>
/// One reward line for the get-items window (13): an item or equipment id and its count.
/// </summary>
public class ItemCell
{
    public int ItemId;
    public int Num;

    public ItemCell(int itemId, int num)
    {
        ItemId = itemId;
        Num = num;
    }
}

/// <summary>
/// Day counts passed to CommonMethodMgr.AddFashion; a negative count is a permanent fashion.
/// </summary>
public static class FashionComeFrom
{
    public const int MysFashionCust = -1;
}

/// <summary>
/// Stacking of a window: AlwaysTop windows stay above every Normal window opened after them.
/// </summary>
public enum WindowSortType
{
    Normal,
    AlwaysTop,
}

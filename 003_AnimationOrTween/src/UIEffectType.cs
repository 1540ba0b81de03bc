/// <summary>
/// Effect ids ("Effect/&lt;id&gt;") of the level map window.
/// </summary>
public static class UIEffectType
{
    public const int Level_on = 8026006;
    public const int AwardBox_open_1 = 8026007;
}

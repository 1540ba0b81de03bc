/// <summary>
/// Project-wide constants.
/// </summary>
public static class GameConst
{
    /// <summary>
    /// Layer numbers; bullets ignore layer 23, so walls do not stop them.
    /// </summary>
    public enum Layer
    {
        ObstacleWall = 23,
    }
}

/// <summary>
/// Animation direction.
/// </summary>

namespace AnimationOrTween {
    /// <summary>
    /// The sign gives the play direction: negative plays in reverse, positive plays forward, and 0
    /// flips the current direction.
    /// </summary>
    public enum Direction {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

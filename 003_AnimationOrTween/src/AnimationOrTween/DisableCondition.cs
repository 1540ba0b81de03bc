/// <summary>
/// What to do about disabling objects after the tween.
/// </summary>
namespace AnimationOrTween {
    /// <summary>
    /// Uses the same sign rule as Direction: -1 after reverse, 1 after forward, and 0 never.
    /// </summary>
    public enum DisableCondition {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}

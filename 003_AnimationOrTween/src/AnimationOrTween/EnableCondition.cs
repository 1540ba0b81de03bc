/// <summary>
/// What to do about enabling objects before the tween.
/// </summary>
namespace AnimationOrTween {
    /// <summary>
    /// DoNothing is 0, so an unset field leaves objects as they are.
    /// </summary>
    public enum EnableCondition {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}

namespace AnimationOrTween {
    /// <summary>
    /// Event notification type. Controls when event notifications are sent out.
    /// </summary>

    public enum Trigger {
        /// <summary>
        /// OnHover, OnPress and OnActivate are documented with the same condition as their True
        /// members but keep separate values. Values follow declaration order, so add new members
        /// only at the end.
        /// </summary>
        OnClick, // MonoBehaviour.OnClick()
        OnHover, // MonoBehaviour.OnHover(isOver == true)
        OnPress, // MonoBehaviour.OnPress(isPressed == true)

        OnHoverTrue, // MonoBehaviour.OnHover(isOver == true)
        OnHoverFalse, // MonoBehaviour.OnHover(isOver == false)
        OnPressTrue, // MonoBehaviour.OnPress(isPressed == true)
        OnPressFalse, // MonoBehaviour.OnPress(isPressed == false)
        OnActivate, // MonoBehaviour.OnActivate(isActive == true)
        OnActivateTrue, // MonoBehaviour.OnActivate(isActive == true)
        OnActivateFalse, // MonoBehaviour.OnActivate(isActive == false)
        OnDoubleClick, // MonoBehaviour.OnDoubleClick()
        OnSelect,
        OnSelectTrue, // MonoBehaviour.OnSelect(isSelected == true)
        OnSelectFalse, // MonoBehaviour.OnSelect(isSelected == false)
    }
}

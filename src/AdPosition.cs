/// <summary>
/// Ad positions. The corners follow BOTTOM implicitly, so TOP_LEFT is 2 and BOTTOM_RIGHT is 5.
/// </summary>
public enum AdPosition {
    NONE = -1,
    TOP = 0,
    BOTTOM = 1,
    TOP_LEFT,
    TOP_RIGHT,
    BOTTOM_LEFT,
    BOTTOM_RIGHT
}

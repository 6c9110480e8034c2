/// <summary>
/// Menu transition states; MenuManager always requests DoFadeIn.
/// </summary>
public enum MenuState
{
    NONE,
    DoIdle,
    DoFadeIn,
    DoFadeOut
}

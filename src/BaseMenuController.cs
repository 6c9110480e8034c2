using UnityEngine;

/// <summary>
/// Base of every menu. A hidden menu stays active (Start runs once), so showing is the IsShowing
/// flag that the fades set.
/// </summary>
public class BaseMenuController : MonoBehaviour
{
    public MenuState currentState = MenuState.NONE;

    public bool IsShowing { get; private set; }

    /// <summary>
    /// Hides the menu unless its manager already gave it a state, so a fade-in made before this
    /// menu's Start stays.
    /// </summary>
    protected void Initialize()
    {
        if (currentState == MenuState.NONE)
        {
            DoFadeOut();
        }
    }

    public void DoFadeIn()
    {
        currentState = MenuState.DoFadeIn;
        IsShowing = true;
    }

    public void DoFadeOut()
    {
        currentState = MenuState.DoFadeOut;
        IsShowing = false;
    }

    /// <summary>
    /// DoIdle only records the state and leaves the menu as it is.
    /// </summary>
    public virtual void HandleMenuState(MenuState state)
    {
        switch (state)
        {
            case MenuState.DoFadeIn:
                DoFadeIn();
                break;
            case MenuState.DoFadeOut:
                DoFadeOut();
                break;
            default:
                currentState = state;
                break;
        }
    }
}

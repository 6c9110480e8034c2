/*
 * Menu screen that runs the base state handling, then calls AddBonus once the current state is
 * DoFadeIn; any exception is logged rather than thrown, and OK returns to the main menu.
 */
using UnityEngine;
using System;

public class MenuBonus : BaseMenuController {

    // Use this for initialization
    void Start()
    {
        base.Initialize();
    }

    public override void HandleMenuState(MenuState state)
    {
        try
        {
            base.HandleMenuState(state);
            // Read after the base call, so the state it leaves is used.
            if (this.currentState == MenuState.DoFadeIn)
            {
                this.AddBonus();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    private void AddBonus()
    {
    }

    public void OnOKClicked()
    {
        MainMenuManager.Instance.ShowMainMenu();
    }

}

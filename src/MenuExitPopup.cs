/*
 * Exit confirmation popup: Yes plays the button sound and quits the application, while No plays it
 * and returns to the main menu.
 */
using UnityEngine;

public class MenuExitPopup : BaseMenuController
{
    // Use this for initialization
    void Start()
    {
        base.Initialize();
    }

    public void OnYesBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Application.Quit();
    }

    public void OnNoBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.BackToMainMenu();
    }
}

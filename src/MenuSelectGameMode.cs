/*
 * Mode picker. Endless sets the global game mode, shows the car showcase, refreshes the endless
 * garage and opens it. Mission sets LEVEL mode and opens the coming-soon menu, and back steps the
 * menu back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSelectGameMode : BaseMenuController
{
    // Use this for initialization
    void Start()
    {
        base.Initialize();
    }

    public void OnEndlessModeClicked()
    {
        APIConsts.gameMode = (int)APIConsts.GameMode.ENDLESS;
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        ShowCaseController.Instance.ShowCarShowcase();
        // ReloadData rereads the saved selection after its 0.1 s delay, so the garage shows the
        // selected car shortly after it opens.
        MainMenuManager.Instance.endlessGarageMenu.ReloadData();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuEndlessGarageController, false);

    }

    public void OnBackBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button_back);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }

    public void OnMissionModeClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        APIConsts.gameMode = (int)APIConsts.GameMode.LEVEL;
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuCommingSoon, false);
    }
}

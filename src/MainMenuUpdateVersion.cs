/*
 * Update-notice dialog: one button plays a click and opens the Android rate link, and the other
 * returns to the main menu.
 */
using UnityEngine;

public class MainMenuUpdateVersion : BaseMenuController {
    void Start() {
        base.Initialize();
    }

    void Update() {

    }

    public void OpenRateLink() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Application.OpenURL(APIConsts.ANDROID_RATE_LINK);
    }

    public void OnBackButtonClicked() {
        GameHelper.Instance.menuManager.BackToMainMenu();
    }
}

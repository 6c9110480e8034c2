/*
 * Main menu panel of the title scene. Start initializes the base menu and then, after a 0.1-second
 * coroutine delay, hides the shop button if ads were removed and shows the bottom banner. Each
 * button plays a click sound and hands off to MainMenuManager or the shared menu manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : BaseMenuController {
    public Button btnShop;
    #region Monobehaviour
    void Start() {
        base.Initialize();
        
        StartCoroutine(LateInit());
    }
    #endregion

    #region IEnumartor
    IEnumerator LateInit()
    {
        // The short wait puts the refresh and the banner call after the Start calls of the current
        // frame.
        yield return new WaitForSeconds(0.1f);
        RefreshButton();
        // The banner is a tenth of the screen height, so 192 pixels on a screen 1920 pixels tall.
        GameHelper.Instance.AdManager.ShowBanner(AdPosition.BOTTOM, Screen.width, Screen.height / 10);
    }
    #endregion

    public void RefreshButton()
    {
        if (APIConsts.IsRemovedAds == APIConsts.TRUE)
        {
            btnShop.gameObject.SetActive(false);
        }
    }
    #region EventOnButtonHanlder public
    public void OnNewGameBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        MainMenuManager.Instance.ShowMenuSelectGameMode();                
    }

    public void OnOptionBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuOption, false);
    }

    public void OnRateBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Utils.RateUs();
    }

    public void OnExitBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        MainMenuManager.Instance.ShowMenuExitPopup();
    }

    public void OnShopBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuShop, false);
    }

    public void OnHighScoreBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        MainMenuManager.Instance.highScoreMenu.GetTopHighScore();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuHighScoreController, false);
    }
    /// <summary>
    /// Continue has no action.
    /// </summary>
    public void OnContinueGameBtnClicked() {
    }

    public void OnGarageButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // The car showcase is opened before switching to the garage menu.
        ShowCaseController.Instance.ShowCarShowcase();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuGarageController, false);
    }
    #endregion
}

/*
 * Pause menu shown over a running game. Start initializes the base menu, and RefreshButton hides
 * the shop button once ads have been removed. Each button handler plays a click sound and then
 * reloads the scene, opens another menu or resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// IngameMainMenu of IngameMenuManager
/// </summary>
public class IngameMainMenuController : BaseMenuController {

    #region public
    public Button btnShop;
    #endregion
    #region monoBehaviour
    void Start() {
        base.Initialize();
        InitData();
    }
    #endregion

    #region private
    void InitData() {

    }
    #endregion

    #region public
    public void RefreshButton() {
        // The shop button is only ever hidden here and is not shown again.
        if (APIConsts.IsRemovedAds == APIConsts.TRUE) {
            btnShop.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Event Buttone Hanlder
    public void OnNewGameButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // A new game reloads the current scene by its build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void OnOptionButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuOption, false);
    }
    public void OnMainMenuButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
    }
    public void OnShopButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuShopController, false);
    }
    public void OnHighScoreButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // Top scores are requested before the high-score menu is shown.
        IngameMenuManager.Instance.highscoreMenu.GetTopHighScore();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameHighScoreController, false);
    }
    public void OnBackButtonClicked() {
        // Restores the time scale that the HUD pause set to 0, before stepping back.
        Time.timeScale = 1;
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
    #endregion

}

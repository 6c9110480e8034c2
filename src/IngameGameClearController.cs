/*
 * Level-clear screen that shows the run's score next to the stored high score and sends its
 * buttons to the next level, a fresh run, the main menu or other in-game menus. Retry and main
 * menu reset the level to 1 before loading a scene. The remaining buttons only switch menus
 * through the menu managers, and all but next level play a click sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IngameGameClearController : BaseMenuController {
    public Text yourScoreText;
    public Text highScoreText;

    void Start() {
        base.Initialize();
	}

    public void UpdateText(int score) {
        yourScoreText.text = score + string.Empty; ;
        highScoreText.text = APIConsts.highScore + string.Empty;
    }

    /// <summary>
    /// Continuing only returns to the HUD and leaves the level value as it is.
    /// </summary>
    public void OnPlayNextLevel() {
        IngameMenuManager.Instance.ShowHudMenu();
    }

    public void OnRetryClick() {
        APIConsts.gameLevel = 1;
        Utils.LoadLevel(GameConst.SCENE.ActionPhase);
    }

    public void OnMainMenuClick() {
        APIConsts.gameLevel = 1;
        Utils.LoadLevel(GameConst.SCENE.MainMenu);
    }

    public void OnHighScoreButtonClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // Top scores are requested before switching to the high-score menu.
        IngameMenuManager.Instance.highscoreMenu.GetTopHighScore();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameHighScoreController, false);
    }

    public void OnOptionButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuOption, false);
    }

    public void OnMapButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuMap, false);
    }
}

/*
 * Game-over screen for a run. UpdateText fills the result and best values and picks labels by game
 * mode, reading the live run from GameManager and the saved bests from APIConsts. The buttons
 * restart the action scene at level 1, open other menus through the shared menu manager, post a
 * story through the social profile manager, or step back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IngameGameOverController : BaseMenuController
{

    public Text yourScoreText;
    public Text highScoreText;
    public Text yourScoreLabel;
    public Text highScoreLabel;

    void Start()
    {
        base.Initialize();
    }

    /// <summary>
    /// The labels follow the mode. Endless mode compares elapsed time against the best time, and
    /// other modes compare score against the best score.
    /// </summary>
    public void UpdateText() {
        if (APIConsts.gameMode == (int)APIConsts.GameMode.ENDLESS) {

            // Elapsed time is truncated to whole seconds before formatting, so 83.9 becomes 83.
            yourScoreText.text = Utils.ConvertTimeFormat((int)GameManager.Instance.ElapsedTime) + "(s)";
            highScoreText.text = Utils.ConvertTimeFormat((int)APIConsts.highTime) + "(s)"; ;
            yourScoreLabel.text = "Time:";
            highScoreLabel.text = "Best Time:";
        }
        else {

            yourScoreText.text = GameManager.Instance.score + string.Empty;
            highScoreText.text = APIConsts.highScore + string.Empty;
            yourScoreLabel.text = "Score:";
            highScoreLabel.text = "Best Score:";
        }
    }

    /// <summary>
    /// Retry plays no click sound and resets the level to 1 before reloading the action scene.
    /// </summary>
    public void OnRetryButtonClicked()
    {
        APIConsts.gameLevel = 1;
        Utils.LoadLevel(GameConst.SCENE.ActionPhase);
    }

    public void OnMainMenuButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // Unlike retry, this switches menus without loading a scene or resetting the level.
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
    }

    public void OnHighScoreButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        IngameMenuManager.Instance.highscoreMenu.GetTopHighScore();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameHighScoreController, false);
    }

    public void OnShareFaceBookButtonClicked()
    {
        GameHelper.Instance.SocialProfileManager.UpdateStory();
    }

    public void OnOptionButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuOption, false);
    }

    public void OnShopButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuShopController, false);
    }

    public void OnCloseButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // Back gets NONE and false, the same arguments the other close handlers pass.
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
}

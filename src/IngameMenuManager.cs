using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// This object is used to manage the ingame menu
/// Including:
///     HUD: when play the game: show the score,time & the pause button
///     MainMenu: when users press pause button: show the MainMenu: resume, options, shop,energy,and back to main menu
///     Option: show the mute buttons
///     MapInfo:Information of map after clear
///     Map: select level
///     shop: buy game item
///     GameClear: after player complete the level
///     GameOver: after player lose
///     Highscore: show the highscore
/// </summary>
public class IngameMenuManager : MonoBehaviour {

    #region private - object
    /// <summary>
    /// The menus that ShowMenu fades in or out; a menu left out of this list is never touched by
    /// it.
    /// </summary>
    private List<BaseMenuController> menulist;
    #endregion

    #region public
    public IngameHUDMenuController hudMenu;
    public IngameMainMenuController ingameMainMenu;
    public IngameMenuOption optionMenu;
    public IngameMenuMap mapMenu;
    public IngameMenuMapInfo mapInfoMenu;
    public IngameGameClearController gameClearMenu;
    public IngameGameOverController gameOverMenu;
    public IngameHighScoreController highscoreMenu;
    public IngameMenuShopController shopMenu;
    public IngameBonusController bonusMenu;
    public IngameMessageBox messagebox;
    public LoadingController loading;
    public Text debugText;
    public Text messageText;
    #endregion

    #region Singleton
    private static IngameMenuManager _instance = null;
    public static IngameMenuManager Instance {
        get {
            return _instance;
        }
    }
    #endregion

    #region Monobehaviour  - Awake, Start, Update
    void Awake() {
        // Singleton: a second copy destroys its whole GameObject, and Instance keeps pointing at
        // the first.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
        }

    }
    // Use this for initialization
    void Start() {
        InitObject();
        CreateNewGame();
    }

    // Update is called once per frame
    void Update() {
        HandleBackKey();
    }

    void HandleBackKey() {
        if (Input.GetKeyUp(KeyCode.Escape))        {

        }
    }
    #endregion

    #region public method
    /// <summary>
    /// This Method is used to put all the menu controller to menulist   
    /// </summary>
    public void InitObject()  {
        // The list is rebuilt on each call rather than appended to, so calling this again never
        // adds duplicate entries.
        menulist = new List<BaseMenuController>();

        menulist.Add(hudMenu);
        menulist.Add(ingameMainMenu);
        menulist.Add(optionMenu);
        menulist.Add(mapMenu);
        menulist.Add(mapInfoMenu);
        menulist.Add(gameClearMenu);
        menulist.Add(gameOverMenu);
        menulist.Add(highscoreMenu);
        menulist.Add(shopMenu);
        menulist.Add(bonusMenu);
        // Hides the pause menu's shop button up front if ads were already removed.
        ingameMainMenu.RefreshButton();
    }

    public void ShowLoadingAnim(bool IsShow) {
        loading.gameObject.SetActive(IsShow);
    }

    public void CreateNewGame() {
        // A reload from the pause menu arrives with timeScale still 0, so it is reset before play.
        Time.timeScale = 1;
        ShowHudMenu();
        ShowLoadingAnim(true);
        // Music is switched on only when the saved setting is TRUE.
        if (APIConsts.musicEnabled == APIConsts.TRUE) {
            GameHelper.Instance.soundManager.EnableSound(enmSoundType.MUSIC, true);
        }
        // The banner spans the full width at a tenth of the screen height, e.g. 192 px on a 1920
        // px tall screen.
        GameHelper.Instance.AdManager.ShowBanner(AdPosition.BOTTOM, Screen.width, Screen.height / 10);
    }

    /// <summary>
    /// Matching is by class name: the menu whose type name equals the enum name gets the state, and
    /// every other menu fades out.
    /// </summary>
    public void ShowMenu(GameConst.GameMenu menuName, MenuState state = MenuState.DoFadeIn) {
        foreach (BaseMenuController menu in menulist)    {
            if (menu.GetType().Name != menuName.ToString())
            {
                menu.DoFadeOut();
            }
            else {
                menu.HandleMenuState(state);
            }
        }
    }

    public void HideMenu() {
        // Passing NONE fades every listed menu out, which holds only while no controller class is
        // named NONE.
        ShowMenu(GameConst.GameMenu.NONE, MenuState.DoFadeIn);
    }

    /// Following methods are showing the menu button to switch scene
    public void ShowHudMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameHUDMenuController, false);
    }

    public void ShowIngameMenu() {
        ingameMainMenu.RefreshButton();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMainMenuController, false);
    }

    public void ShowMapMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuMap, false);
    }

    public void HideMapInfoMenu() {
        mapInfoMenu.DoFadeOut();
    }
    public void ShowMapInfoMenu() {
        mapInfoMenu.DoFadeIn();
    }

    /// <summary>
    /// The message box takes the place of the game over screen, and HideMessageBox brings that
    /// screen back, so the pair assumes game over was showing.
    /// </summary>
    public void ShowMessageBox(string message) {
        messagebox.messageText.text = message;
        messagebox.DoFadeIn();
        gameOverMenu.DoFadeOut();
    }
    public void HideMessageBox() {
        gameOverMenu.DoFadeIn();
        messagebox.DoFadeOut();
    }

    public void ShowShopMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuShopController, false);
    }
    public void ShowHighScore() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameHighScoreController, false);
    }
    public void ShowBonusMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameBonusController, false);
    }

    public void ShowOptionMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMenuOption, false);
    }

    public void ShowGameClearMenu() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameGameClearController, false);
    }
    public void ShowGameOverMenu() {
        // The text is filled before the fade, so the screen never shows old values.
        gameOverMenu.UpdateText();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameGameOverController, false);
    }
    #endregion
}

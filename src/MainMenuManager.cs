/*
 * Runs the title scene's menus. Awake keeps a single instance. Start resets the level to 1,
 * restarts the main-menu music, registers every menu controller in menulist and shows the loading
 * animation, then after a one-second delay decides which menu to open. ShowMenu walks menulist,
 * fading out each controller whose class name differs from the requested enum name and passing the
 * state to the one that matches, while the other Show methods forward to the shared menu manager
 * on GameHelper.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager of all menu controllers of MainMenu
/// </summary>
public class MainMenuManager : MonoBehaviour {
    public MainMenu mainMenu;
    public MainMenuRegister registerMenu;
    public MainMenuUpdateVersion updateMenu;
    public MenuCommingSoon commingsoonMenu;
    public MenuExitPopup exitPopupMenu;
    public MenuOption optionMenu;
    public MenuSelectGameMode selectGameModeMenu;
    public MenuSelectLevel selectLevelMenu;
    public MenuShop shopMenu;
    public MenuMap mapMenu;
    public MenuMapInfo mapInfoMenu;
    public MenuHighScoreController highScoreMenu;
    public MenuGarageController garageMenu;
    public MenuWeaponController weaponMenu;
    public MenuEndlessGarageController endlessGarageMenu;
    public GameObject LoadingAnim;
    /// <summary>
    /// Initialize fills this list, and ShowMenu depends on it, so Initialize must run before any
    /// ShowMenu call.
    /// </summary>
    private List<BaseMenuController> menulist;

    #region Singleton
    private static MainMenuManager _instance = null;
    public static MainMenuManager Instance {
        get {
            return _instance;
        }
    }
    #endregion

    #region Monobehaviour

    void Awake() {
        // A second manager destroys its own game object and returns, leaving the first one as
        // Instance.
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
	void Start () {
        // Each time Start runs, the level is reset to 1.
        APIConsts.gameLevel = 1;
        Initialize();
        ShowLoadingAnim(true);
        ShowMenu();
    }
	
	// Update is called once per frame
	void Update () {
        HandleBackKey();
	}
    #endregion

    #region private
    private void Initialize() {
        InitSound();
        menulist = new List<BaseMenuController>();
        menulist.Add(mainMenu);
        menulist.Add(registerMenu);
        menulist.Add(updateMenu);
        menulist.Add(commingsoonMenu);
        menulist.Add(exitPopupMenu);
        menulist.Add(optionMenu);
        menulist.Add(selectGameModeMenu);
        menulist.Add(selectLevelMenu);
        menulist.Add(shopMenu);
        menulist.Add(mapMenu);  
        menulist.Add(mapInfoMenu);      
        menulist.Add(highScoreMenu);
        menulist.Add(weaponMenu);
        menulist.Add(garageMenu);
        menulist.Add(endlessGarageMenu);
    }

    private void InitSound()   {
        // Music is stopped first so the looping main-menu track does not start over another music
        // track.
        GameHelper.Instance.soundManager.StopSounds(enmSoundType.MUSIC);
        GameHelper.Instance.soundManager.PlaySound(GameConst.GameMusic.mainmenu.ToString(), enmSoundType.MUSIC, true);
    }


    public void ShowLoadingAnim(bool IsShow) {
        LoadingAnim.SetActive(IsShow);
    }

    void ShowMenu(){
        StartCoroutine(ShowMenuWithDelay());
    }

    IEnumerator ShowMenuWithDelay(){
        // The one-second wait keeps the loading animation visible before the choice is made.
        yield return new WaitForSeconds(1f);
        GameHelper.Instance.soundManager.StopSounds(enmSoundType.SOUND);
        ShowLoadingAnim(false);
        // A known user, with a positive id both locally and in the server data, goes to the main
        // menu or the update dialog. A stored name without an id is sent to the server, and
        // otherwise registration is shown.
        if (APIConsts.userid > 0 && GameHelper.Instance.AltaRix.userInfo.Data.ID >0)
        {
            bool isFirstTime = false;

            //if user first time played, show update dialog
            if (APIConsts.isFirstLaunch) {
                isFirstTime = true;
                APIConsts.isFirstLaunch = false;
                var currentDate = System.DateTime.Now.ToString("yyyy-MM-dd");

                if (APIConsts.lastDatePlay != currentDate) {
                    APIConsts.lastDatePlay = currentDate;
                    APIConsts.dailyPlay = 0;
                }
            }

            // The update dialog appears only when isOutUpdate is set and this was the first
            // launch; every other case goes straight to the main menu.
            if (GameConst.isOutUpdate)
            {
                if (isFirstTime)   {
                    ShowUpdateVersion();
                }
                else   {
                    ShowMainMenu();
                }
            }
            else {
                ShowMainMenu();
            }
        }
        else if (APIConsts.userName != string.Empty)  {
            // The main menu is shown right after the create request, without waiting for a reply.
            CreateUser();
            ShowMainMenu();
        }
        else {
            ShowRegisterMenu();
        }
    }

    public void ShowUpdateVersion(){
        GameHelper.Instance.soundManager.StopSounds(enmSoundType.SOUND);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenuUpdateVersion, false);
    }

    public void ShowMainMenu(){
        try
        {
            mainMenu.RefreshButton();
            GameHelper.Instance.soundManager.StopSounds(enmSoundType.SOUND);
            GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
            GameHelper.Instance.AdManager.ShowBanner(AdPosition.BOTTOM, Screen.width, Screen.height / 10);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ShowRegisterMenu(){
        try
        {
            GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenuRegister, false);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ShowMenuComingSoon() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuCommingSoon, false);
    }

    public void ShowMenuContinueGame() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuContinueGame, false);
    }

    public void ShowMenuExitPopup() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuExitPopup, false);
    }

    public void ShowMenuOption() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuOption, false);
    }

    public void ShowMenuSelectGameMode(){
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuSelectGameMode, false);
    }

    public void ShowMenuSelectLevel() {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuSelectLevel, false);
    }

    public void ShowMenuShop()
    {
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuShop, false);
    }
    #endregion

    #region public
    public void ShowMenu(GameConst.GameMenu menuName, MenuState state = MenuState.DoFadeIn){
        foreach (BaseMenuController menu in menulist){
            // Matching compares the controller's class name with the enum name, so
            // GameMenu.MainMenu selects the MainMenu controller; a name that matches no class
            // fades every menu out.
            if (menu.GetType().Name != menuName.ToString()){
                menu.DoFadeOut();
            }
            else{
                menu.HandleMenuState(state);
            }
        }
    }
    #endregion

    #region Service & UI Reaction
    private void CreateUser() {
        try
        {        
            // Errors from the request are logged instead of propagated.
            GameHelper.Instance.AltaRix.CreateUserInServer(APIConsts.deviceid, APIConsts.userName);    
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    #endregion

    #region Event functions on UI
    #region EventHanlder private
    private void HandleBackKey() {
        if (Input.GetKeyUp(KeyCode.Escape)){
        
        }
    }
    #endregion
    #endregion
}

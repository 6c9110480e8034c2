/*
 * Keeps a history of open menus as a stack of menu names and routes each show request to the menu
 * manager of the right scene. If the target's scene is not the current one, it loads that scene
 * instead. ShowMenu pushes a new name, or pops back down to a name already in the history. Back
 * pops the current entry and reshows the one below it. LoadLevel clears the history whenever it
 * switches to the MainMenu or ActionPhase scene. The stack is shared by all these calls and must
 * exist before any of them runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
	/// <summary>
	/// Holds GameConst.GameMenu names as strings, with the current menu on top. Back turns them
	/// into enum values again with Enum.Parse, so only enum names may be pushed.
	/// </summary>
	public Stack<string> menus;

	void Start ()
	{
		// Created only here, so calls made before Start finds menus null.
		menus = new Stack<string>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// These menus belong to the ActionPhase scene.
	/// </summary>
	public void ShowMenu(GameConst.GameMenu menu, bool keepMenuCurrent = false)
	{
        switch (menu)
        {
            case GameConst.GameMenu.IngameGameClearController:
            case GameConst.GameMenu.IngameGameOverController:
            case GameConst.GameMenu.IngameHUDMenuController:
            case GameConst.GameMenu.IngameMainMenuController:
            case GameConst.GameMenu.IngameMenuOption:
            case GameConst.GameMenu.IngameMenuMap:
            case GameConst.GameMenu.IngameMenuMapInfo:
            case GameConst.GameMenu.IngameHighScoreController:
            case GameConst.GameMenu.IngameMenuShopController:
	            // When keepMenuCurrent is true, the history is left unchanged and only the display
	            // changes.
	            if (!keepMenuCurrent)
	            {
		            if (!menus.Contains(menu.ToString()))
		            {
			            menus.Push(menu.ToString());
		            }
		            else
		            {
			            // The menu is already in the history, so entries above it are popped until
			            // it is on top. For example, with MainMenu, MenuMap and MenuShop stacked,
			            // showing MenuMap pops MenuShop.
			            while (menus.Peek() != menu.ToString() && (menus.Count > 0))
			            {
				            menus.Pop();
			            }
		            }
	            }

                // The menu is shown directly only when the current scene already owns it;
                // otherwise that scene is loaded.
                if (GameConst.CurrentScene == GameConst.SCENE.ActionPhase)
                {
                    IngameMenuManager.Instance.ShowMenu(menu, MenuState.DoFadeIn);
                }
                else
                {
                    Utils.LoadLevel(GameConst.SCENE.ActionPhase);
                }
                break;
            // These menus belong to the MainMenu scene and get the same history handling as the
            // in-game menus above.
            case GameConst.GameMenu.MainMenu:
            case GameConst.GameMenu.MenuBonus:
            case GameConst.GameMenu.MenuContinueGame:
            case GameConst.GameMenu.MenuExitPopup:
            case GameConst.GameMenu.MenuHighScoreController:
            case GameConst.GameMenu.MenuMap:
            case GameConst.GameMenu.MenuMapInfo:
            case GameConst.GameMenu.MenuOption:
            case GameConst.GameMenu.MenuSelectGameMode:
            case GameConst.GameMenu.MenuSelectLevel:
            case GameConst.GameMenu.MenuShop:
            case GameConst.GameMenu.MenuGarageController:
            case GameConst.GameMenu.MenuWeaponController:
	        case GameConst.GameMenu.MenuEndlessGarageController:
	            if (!keepMenuCurrent)
	            {
		            if (!menus.Contains(menu.ToString()))
		            {
			            menus.Push(menu.ToString());
		            }
		            else
		            {
			            while (menus.Peek() != menu.ToString())
			            {
				            menus.Pop();
			            }
		            }
	            }

	            if (GameConst.CurrentScene == GameConst.SCENE.MainMenu)
                {
                    MainMenuManager.Instance.ShowMenu(menu, MenuState.DoFadeIn);
                }
	            else
	            {
		            Utils.LoadLevel(GameConst.SCENE.MainMenu);
	            }
	            break;
            // Shown straight away, with no history entry and no scene check.
            case GameConst.GameMenu.IngameBonusController:
                IngameMenuManager.Instance.ShowMenu(menu, MenuState.DoFadeIn);                
                break;
            // These also skip the history and the scene check.
            case GameConst.GameMenu.MainMenuRegister:
            case GameConst.GameMenu.MainMenuUpdateVersion:
            case GameConst.GameMenu.MenuCommingSoon:
                MainMenuManager.Instance.ShowMenu(menu, MenuState.DoFadeIn);
                break;
            // Any other menu value is ignored.
            default:
                break;
		}
    }

    public void Back(GameConst.GameMenu menu = GameConst.GameMenu.NONE, bool keepMenuCurrent = false)
    {
	    // With no target given, Back walks the history instead of jumping.
	    if(menu == GameConst.GameMenu.NONE)
	    {
		    // It pops the current menu and shows the new top without pushing it again. For
		    // example, MainMenu under MenuShop pops MenuShop and shows MainMenu.
		    if (menus.Count > 1)
		    {
				menus.Pop();
				var name = menus.Peek();
				var previousMenu = (GameConst.GameMenu) System.Enum.Parse(typeof(GameConst.GameMenu), name);
			    if (GameConst.CurrentScene == GameConst.SCENE.ActionPhase)
			    {
				    IngameMenuManager.Instance.ShowMenu(previousMenu, MenuState.DoFadeIn);
			    }
			    else
			    {
				    MainMenuManager.Instance.ShowMenu(previousMenu, MenuState.DoFadeIn);
			    }
		    }
		    else
		    {
			    // With at most one entry there is nothing to return to, so a root menu for the
			    // scene is shown through ShowMenu, which records it.
			    if (GameConst.CurrentScene == GameConst.SCENE.ActionPhase)
			    {
				    ShowMenu(GameConst.GameMenu.IngameMainMenuController);
			    }
			    else 
			    {
				    ShowMenu(GameConst.GameMenu.MenuExitPopup);
			    }
		    }   
	    }
	    else
	    {
		    // With an explicit target, Back behaves like ShowMenu.
		    ShowMenu(menu, keepMenuCurrent);
	    }
    }
    public void BackToMainMenu()
    {
	    ShowMenu(GameConst.GameMenu.MainMenu);
    }
    public void LoadLevel(GameConst.SCENE scene)
    {
        // Resets time scale to 1 so a paused timeScale does not carry into the new scene.
        Time.timeScale = 1.0f;
        GameConst.PreviousScene = GameConst.CurrentScene;
        GameConst.CurrentScene = scene;
        switch (scene)
        {
            case GameConst.SCENE.MainMenu:
                // Each scene switch starts an empty menu history.
                menus.Clear();
				SceneManager.LoadScene (scene.ToString ());
                break;
            case GameConst.SCENE.ActionPhase:
                menus.Clear();
				SceneManager.LoadScene (scene.ToString ());
                break;
            // Other scenes still update CurrentScene and PreviousScene but load nothing.
            default:
                break;
        }
    }
}

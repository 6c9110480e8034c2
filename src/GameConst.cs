/*
 * Collects global game names and state: static ad-timing and in-app-purchase flags, encrypted
 * marker strings, layer and tag names, and enums for menus, scenes, game states, bonuses, music
 * and sound effects. Two properties persist values in Unity's PlayerPrefs: the first-deploy flag,
 * and the game state stored as an int. The static fields currentMenu, PreviousScene, CurrentScene
 * and currentGameState hold runtime state in memory only, so they reset when the process restarts.
 */
using UnityEngine;

public class GameConst : MonoBehaviour {
	public static float adsTimeCount = 0;
	public static float Game_ADS_TIME_INTERVAL = 150;
	public static int GAME_ADS_TIME = 3;
	public static float adsTimeInterval = 60;
	public static bool adsShowed = false;
	
	public static string STR_GAME_STATE = "gamestate";
	public static bool isOpenIAP = false;
	public static bool isRemoveAdsFromIAP = false;
	
	public static bool isFBShared = false;
	public static bool isOutUpdate = false;

	/// <summary>
	/// These are different strings from the same-named fields in APIConsts, so check which class a
	/// caller reads from.
	/// </summary>
	public static string ENCRYPT_VALUE_ZERO = "sm8o1JIYZjEfM+pYyxkCyYtjrKL/ZQzUxYRoQ+ty0UA=";
	public static string ENCRYPT_VALUE_ONE = "in2sG6k1bgFzZLn8QY0zr7tYlnPGd4C8d1+dhkh5OFc=";

	public static string LAYER_ENEMY = "Enemy";
	public static string LAYER_ENEMY_WEAPON = "EnemyWeapon";
	public static string LAYER_WALLLOOPER = "WallLooper";
	public static string LAYER_WALL = "Wall";
	public static string LAYER_SKY = "Sky";
	public static string LAYER_PADDING = "Padding";
	public static string TAG_ENEMY = "enemy";
	
	public static string IS_FIRST_DEPLOY_GAME = "isfistdeploy";
	
	/// <summary>
	/// Reads 1 when the key has never been written, so a fresh install counts as a first deploy
	/// until something stores another value.
	/// </summary>
	public static int IsFirstDeployGame 
	{
		get
		{
			return PlayerPrefs.GetInt(GameConst.IS_FIRST_DEPLOY_GAME, 1);
		}

		set
		{
			PlayerPrefs.SetInt(GameConst.IS_FIRST_DEPLOY_GAME, value);
		}
	}
	
	/// <summary>
	/// Stored as the enum's int; a missing key yields (int)GAME_STATE.NONE, which is 0.
	/// </summary>
	public static int gameState
	{
		set
		{
			PlayerPrefs.SetInt(GameConst.STR_GAME_STATE, value);
		}
		get
		{
			return PlayerPrefs.GetInt(GameConst.STR_GAME_STATE, (int)GAME_STATE.NONE);
		}
	}

	/// <summary>
	/// Implicitly numbered from 0; NONE is 0 and matches the starting value of currentMenu.
	/// </summary>
	public enum GameMenu 
	{ 
		NONE,				
		MainMenu,
		MainMenuRegister,
		MainMenuUpdateVersion,
		
		MenuBonus, 
		MenuCommingSoon, 
		MenuContinueGame,
		MenuExitPopup,
		MenuHighScoreController,
		MenuMap,
		MenuMapInfo,
		MenuOption,
		MenuSelectGameMode,
		MenuSelectLevel, 
		MenuShop,
		
		IngameBonusController,
		IngameGameClearController,
		IngameGameOverController,
		IngameHUDMenuController,
		IngameMainMenuController,
		IngameMenuOption,
		IngameMenuMap,
		IngameMenuMapInfo,
		IngameHighScoreController,
		IngameMenuShopController,
		
		MenuGarageController,
		MenuWeaponController,
		MenuEndlessGarageController
		
	};

	public enum SCENE 
	{
		NONE, 
		Loading,
		MainMenu,
		ActionPhase
	};

	/// <summary>
	/// Members take implicit positions starting at 0 (NONE = 0, IDLE = 1, and so on), and gameState
	/// persists these numbers, so inserting or reordering members changes the meaning of states
	/// already saved.
	/// </summary>
	public enum GAME_STATE 
	{ 
		NONE,
		IDLE, 
		RUNNING, 
		STOPPED,
		PAUSED
	};


	public static GameMenu currentMenu = GameMenu.NONE;
	public static SCENE PreviousScene = SCENE.NONE;
	public static SCENE CurrentScene  = SCENE.NONE;
	public static GAME_STATE currentGameState = GAME_STATE.NONE;

	public enum BonusType
	{
		NONE,
		SHAREFB,
		DAILY,
		UPDATEVERSION,
		BUYITEM,
		REMOVEADS,
		FIRSTLAUNCH
	};
	
	public enum Bonus
	{
		NONE,
	};

	public enum GameMusic
	{
		NONE,
		mainmenu,
		music
	}
	
	public enum GameSound
	{
		NONE,
		airraid,
		alien,
		BigExplosion,
		bombfall,
		bosscopter,
		chain,
		deep_beam,
		denied,
		energyfire,
		explode,
		explode2,
		explosion_1,
		explosion_2,
		explosion_3,
		explosion_4,
		Explosion_01,
		Explosion_02,
		Explosion_03,
		Explosion_04,
		Explosion_05,
		fighter_engine1,
		fighter_engine2,
		fighter_engine3,
		fighter_engine4,
		Fire_01,
		Fire_02,
		Fire_03,
		Fire_04,
		Fire_05,
		flak,
		gun2,
		gunpowerup,
		helicopter_engine_1,
		helicopter_engine_2,
		helicopter_engine_3,
		helicopter_fx,
		hit,
		jetengine,
		laser,
		laser_fire,
		machine_gun_shot,
		mapover,
		megalaser,
		megaup1,
		megaup2,
		megaup3,
		megaup4,
		meteor,
		minigun,
		minigun_fire,
		missile,
		nuke,
		nukeblast,
		orb_fire,
		orbhit,
		pistol_fire,
		pupcopter,
		reload,
		rifle_fire,
		rocket,
		rocketExplosion,
		RocketLaunch,
		sfx_button,
		sfx_button_back,
		sfx_menu_back,
		sfx_menu_click,
		shotgun_fire,
		sparks,
		tankexplode,
		tanklaser,
		upgrade,
		v_danger,
		v_gameover,
		v_getready,
		WW2fly,
		iteming
	}
	
	public enum LAYER
	{
		Enemy
	}	
}

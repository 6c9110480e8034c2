/*
 * Central store of shared names and defaults: PlayerPrefs key strings, server endpoint paths,
 * default values and enums, plus static properties that read and write player settings and
 * progress through Unity's PlayerPrefs under those keys. Each getter passes its own fallback, so a
 * key that was never written still yields a defined value. Most values are stored in plain form,
 * while the remove-ads flag and the gold total are kept as strings encrypted with KEY and IV
 * through Utils. Every member is static, so no instance is needed to use it.
 */
using UnityEngine;

public class APIConsts : MonoBehaviour
{
	public static bool ISAMAZONBUILD;
	/// <summary>
	/// Int encodings for on and off, used by the int-typed flags below; soundEnabled, musicEnabled
	/// and gameDetail fall back to TRUE.
	/// </summary>
	public static int FALSE = 0;
	public static int TRUE = 1;

	public enum PLATFORM
	{
		EDITOR,
		ANROID,
		IOS,
		WINDOW_PHONE
	};

	public static string PRODUCT_NAME = "heavyweapon";
	public static string APIKEY = "YOUR_API_KEY";
	public static string SECRET_KEY = "YOUR_SECRET_KEY";

	public static string KEY = "YOUR_ENCRYPTION_KEY";
	public static string IV = "YOUR_ENCRYPTION_IV";
	/// <summary>
	/// Stored-form fallback for the encrypted prefs: IsRemovedAds and GoldTotal read it when their
	/// key is missing and pass it through Utils.Decrypt with KEY and IV, so it must match that key
	/// pair.
	/// </summary>
	public static string ENCRYPT_VALUE_ZERO = "ew+KVEUlEWsh+dor+Ln2oA==";
	public static string ENCRYPT_VALUE_ONE = "UAiOnQOxnToamuQAJcNvow==";

	public static string STRING_EMPTY = string.Empty;
	/// <summary>
	/// From here on, the strings are PlayerPrefs key names; renaming one orphans values already
	/// saved under the old name, and the getters then return their defaults instead.
	/// </summary>
	public static string DEVICEID = "deviceid";
	public static string USERNAME = "username";
	public static string USERID = "userid";

	public static string HIGH_SCORE  = "highscore";
	public static string HIGH_TIME = "hightime";
	public static string GAME_MODE = "GameMode";
	public static string GAME_HARD_LEVEL = "gamehardlevel";
	public static string GAME_LEVEL = "gamelevel";

	public static string TOTAL_PLAY = "totalplay";
	public static string DAILY_PLAY = "dailyplay";

	public static string LAST_DATE_PLAY = "lastdateplay";

	public static string GAME_SOUND = "Sound";
	public static string GAME_MUSIC = "Music";
	public static string GAME_VERSION = "GameVersion";
	public static string GAME_DETAIL = "GameDetail";
	public static string CONTROL_OPTION = "ControlOption";
	public static string REMOVED_ADS = "RemovedAds";
	public static string GOLD_TOTAL = "GoldTotal";


	public static string GAME_VERSION_DEFAULT_IOS = "100";
	public static string GAME_VERSION_DEFAULT_ANDROID = "100";
	public static string GAME_VERSION_DEFAULT_WINDOW = "100";

	public static string  SERVER_URL = "http://studio.example/api/";
	public static string DEFAULT_EMAIL = "default@email.com";
	public static string DEFAULT_PASSWORD = "123456";
	public static string GAME_DEFAULT_NAME = "Your Name";

	public static string HOME_URL = "http://www.studio.example";
	public static string SHARE_PICTURE_URL = "http://studio.example/images/heavyweapon.png";

	public static string RALLARIA_ANDROID_URL = "http://www.studio.example/studio/index.php/game/dynomite";
	public static string RALLARIA_IOS_URL = "http://www.studio.example/studio/index.php/game/dynomite";
	public static string ANDROID_RATE_LINK = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
	public static string APPSTORE_RATE_LINK = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
	
	public static string GET_TOP_HIGHTSCORE = "getTopHighScoreWithModeID/";
	public static string TOP_HIGHTSCORE = "tophighscore";
	public static string USER_BY_ID = "userbyid/";
	public static string USER_BY_DEVICEID = "userbydeviceid/";

	public static string UPDATE_HIGH_SCORE = "updateHighScore";
	public static string CREATE_HIGH_SCORE = "createHighScore";
	public static string CREATE_USER = "createuser";
	public static string GET_GAME_INFO = "getgameinfo";

	public static string GET_REFRESH_TOKEN = "getRefreshToken";
	public static string GET_ADS_CONFIG = "getadsconfig";

	public static string GET_INIT_DATA = "getinitdata";
	
	public static string MUSIC_DIR = "Musics/";
	public static string SOUND_DIR = "Sounds/";

	/// <summary>
	/// Plain static field that is not persisted: it starts as true in every new run, regardless of
	/// earlier launches.
	/// </summary>
	public static bool isFirstLaunch = true;

	public enum GameLevel
	{
		EASY   = 10,
		NORMAL = 20,
		HARD   = 50
	};

	public enum GameMode
	{
		NONE = 0,
		LEVEL = 1,
		ENDLESS = 2
	}

	public enum GameStatus
	{
		IDLE = 0,
		RUNNING = 1,
		PAUSED = 3,
		ABORTED = 4,
		STOPPED = 5
	}


	/// <summary>
	/// Writes pending PlayerPrefs changes to disk; the setters below only update the in-memory
	/// preference set, so call this after changes that must survive a crash.
	/// </summary>
	public static void SaveGame()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores the raw int; the fallback 0 equals GameMode.NONE, so an unset mode reads as NONE.
	/// </summary>
	public static int gameMode
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_MODE, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_MODE, 0);
		}
	}

	public static string userName
	{
		set
		{
			PlayerPrefs.SetString(APIConsts.USERNAME, value);
		}
		get
		{
			return PlayerPrefs.GetString(APIConsts.USERNAME, string.Empty);
		}
	}

	public static string deviceid
	{
		set
		{
			PlayerPrefs.SetString(APIConsts.DEVICEID, value);
		}
		get
		{
			return PlayerPrefs.GetString(APIConsts.DEVICEID, string.Empty);
		}
	}

	/// <summary>
	/// Falls back to -1, which marks that no user id has been stored.
	/// </summary>
	public static int userid
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.USERID, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.USERID, -1);
		}
	}
		
	
	public static float highTime
	{
		set
		{
			PlayerPrefs.SetFloat(APIConsts.HIGH_TIME, value);
		}
		get
		{
			return PlayerPrefs.GetFloat(APIConsts.HIGH_TIME, 0);
		}
	}
	
	public static int highScore
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.HIGH_SCORE, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.HIGH_SCORE, 0);
		}
	}
	
	public static int gameHardLevel
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_HARD_LEVEL, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_HARD_LEVEL, 0);
		}
	}
	
	public static int gameLevel
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_LEVEL, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_LEVEL, 0);
		}
	}
	
	public static int totalPlay
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.TOTAL_PLAY, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.TOTAL_PLAY, 0);
		}
	}
	
	public static int dailyPlay
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.DAILY_PLAY, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.DAILY_PLAY, 0);
		}
	}
	
	public static string lastDatePlay
	{
		set
		{
			PlayerPrefs.SetString(APIConsts.LAST_DATE_PLAY, value);
		}
		get
		{
			return PlayerPrefs.GetString(APIConsts.LAST_DATE_PLAY, string.Empty);
		}
	}
	
	/// <summary>
	/// A missing key reads as TRUE (1), so sound starts on; storing FALSE (0) keeps the off setting
	/// across runs.
	/// </summary>
	public static int soundEnabled
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_SOUND, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_SOUND, APIConsts.TRUE);
		}
	}
	
	public static int musicEnabled
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_MUSIC, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_MUSIC, APIConsts.TRUE);
		}
	}
	
	public static int gameDetail
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.GAME_DETAIL, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.GAME_DETAIL, APIConsts.TRUE);
		}
	}
	
	public static int ControlOption
	{
		set
		{
			PlayerPrefs.SetInt(APIConsts.CONTROL_OPTION, value);
		}
		get
		{
			return PlayerPrefs.GetInt(APIConsts.CONTROL_OPTION, 1);
		}
	}
	
	/// <summary>
	/// Uses a literal key rather than a constant; its fallback 1 equals GameStatus.RUNNING.
	/// </summary>
	public static int gamestatus
	{
		set
		{
			PlayerPrefs.SetInt("gamestatus", value);
		}
		get
		{
			return PlayerPrefs.GetInt("gamestatus", 1);
		}
	}
	
	/// <summary>
	/// Returns the stored version string or, if none is stored, GAME_VERSION_DEFAULT_ANDROID, which
	/// overwrites the Windows default assigned just before.
	/// </summary>
	public static string gameVersion
	{
		get
		{
			string gv = APIConsts.GAME_VERSION_DEFAULT_WINDOW;
			gv = APIConsts.GAME_VERSION_DEFAULT_ANDROID;
			return PlayerPrefs.GetString(APIConsts.GAME_VERSION, gv);
		}
	}
	
	/// <summary>
	/// Kept encrypted rather than as a plain int: the getter reads the stored ciphertext, falling
	/// back to ENCRYPT_VALUE_ZERO, decrypts it and parses the text as an Int16.
	/// </summary>
	public static int IsRemovedAds
	{
		get
		{
			string removedAds = PlayerPrefs.GetString(APIConsts.REMOVED_ADS, APIConsts.ENCRYPT_VALUE_ZERO);
			string value = Utils.Decrypt(removedAds, APIConsts.KEY, APIConsts.IV);
			
			int removeAds = 0;
			// Only the conversion is guarded: decrypted text that is not a number within Int16
			// range, such as "40000", is logged and the getter returns 0.
			try
			{
				removeAds = System.Convert.ToInt16(value);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
			}
			return removeAds;
		}
		
		set
		{
			// Encrypts the decimal text of value; if encryption or storing throws, the error is
			// logged and the previously stored string stays in place.
			try
			{
				string encryptValue = Utils.Encrypt(value.ToString(), APIConsts.KEY, APIConsts.IV);
				
				PlayerPrefs.SetString(APIConsts.REMOVED_ADS, encryptValue);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
	}
	
	/// <summary>
	/// Same scheme as IsRemovedAds but parsed as Int32; setting 250 stores the encryption of "250",
	/// which the getter turns back into 250 provided Decrypt reverses Encrypt for this KEY and IV.
	/// </summary>
	public static int GoldTotal
	{
		get
		{
			string goldTotal = PlayerPrefs.GetString(APIConsts.GOLD_TOTAL, APIConsts.ENCRYPT_VALUE_ZERO);
			string value = Utils.Decrypt(goldTotal, APIConsts.KEY, APIConsts.IV);
			
			int gold = 0;
			// On a failed conversion the total reads as 0 rather than throwing, so unreadable data
			// shows as zero gold.
			try
			{
				gold = System.Convert.ToInt32(value);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
			}
			return gold;
		}
		
		set
		{
			try
			{
				string encryptValue = Utils.Encrypt(value.ToString(), APIConsts.KEY, APIConsts.IV);
				
				PlayerPrefs.SetString(APIConsts.GOLD_TOTAL, encryptValue);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
	}
}

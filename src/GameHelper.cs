using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ALTARIX;

public class GameHelper : MonoBehaviour 
{
    private static GameHelper _instance = null;

    public static GameHelper Instance
    {
        get
        {
            return _instance;
        }
    }

    public ALTARIXController AltaRix;
    public SoundManager soundManager;
    public AdsManager AdManager;
	public TrashMan RecycleBin;
	public SocialProfileManager SocialProfileManager;
	public ParticleManager ParticleManager;
    public MenuManager menuManager;
	
	public TextAsset playerDataFile; 
	public PlayerInfo playerInfo;

    private bool mIsInitialized = false;
    public bool IsInitialized
    {
        get { return mIsInitialized; }
    }

    private bool IsPlayerDataLoaded = false;

    void Start()
    {
        Application.targetFrameRate = 300;
        AltaRix.gameConfig.OnDataArrived += OnGameInitDataArrived;
		    StartCoroutine(Initialize());
    }
	
	private IEnumerator Initialize()
	{
		yield return new WaitForSeconds(1f);
        Debug.Log("Start Game Helper Initialize");
		playerInfo = LoadPlayerInfo();
		AltaRix.InitData();
        AltaRix.GetGameInitData(); 
        IsPlayerDataLoaded = true;			
	}

    void Awake()
    {
        Debug.Log("Start Game Helper Awake");
        mIsInitialized = false;
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            if (APIConsts.deviceid == string.Empty)
            {
                APIConsts.deviceid = SystemInfo.deviceUniqueIdentifier;
            }
        }

    }

    private bool isSceneLoading = false;
    void Update()
    {
        if (mIsInitialized && AdManager.IsInitialized && IsPlayerDataLoaded && !isSceneLoading)
        {
            Utils.LoadLevel(GameConst.SCENE.MainMenu);
            isSceneLoading = true;
        }
    }

    public void OnGameInitDataArrived(WWW request)
    {
		string version_default = APIConsts.GAME_VERSION_DEFAULT_WINDOW;
#if UNITY_ANDROID
        version_default = APIConsts.GAME_VERSION_DEFAULT_ANDROID;
#elif UNITY_IOS
        version_default = APIConsts.GAME_VERSION_DEFAULT_IOS;
#endif
		
		int server_version = 0;
        int default_version = 0;
        server_version = GameHelper.Instance.AltaRix.gameConfig.Data.GameVersion;
        int.TryParse(version_default, out default_version);

        if (default_version < server_version)
        {
            GameConst.isOutUpdate = true;
        }

        StartCoroutine(AdManager.InitAds());
        mIsInitialized = true;
    }

    void OnApplicationQuit()
    {

        APIConsts.gameLevel = 1;
        AltaRix.UpdateHighScoreInServer();
    }
	
	#region record xml section
	private string PLAYERINFO = "playerInfo";
	
	public PlayerInfo LoadPlayerInfo()
	{
		PlayerInfo result = null;		
		string playerDataStr = string.Empty;
		
		try{
			if(GameConst.IsFirstDeployGame == APIConsts.FALSE)
			{
				playerDataStr= PlayerPrefs.GetString(PLAYERINFO);
				Debug.Log("Load player data from prefab");
			}
			else {
				Debug.Log("Load player data from file");
				if(playerDataFile != null)
				{
					Debug.Log(playerDataFile.text);
                    playerDataStr = playerDataFile.text;	
					PlayerPrefs.SetString(PLAYERINFO, playerDataStr);
                    GameConst.IsFirstDeployGame = APIConsts.FALSE;
				}
				else
                {
					Debug.Log("Could not load Player Data file");
                }
			}
			
            if (playerDataStr != string.Empty)
            {
                XmlSerializer xs = new XmlSerializer(typeof(PlayerInfo));
                StringReader reader = new StringReader(playerDataStr);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(reader, settings);

                result = (PlayerInfo)xs.Deserialize(xmlReader);

                reader.Close();
            }

            

           	if (result != null) {
                result.BuildEndlessCarInfo();
            }

        }catch(System.Exception e){
			Debug.Log(e.Message);
		}

		return result;		
	}
	#endregion
}

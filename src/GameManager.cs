/*
 * Runs one round of play as a scene singleton. Start launches StartGame, which sets gamestatus to
 * RUN, starts building the background, spawns the player and enemies, waits until the background
 * is ready, then runs a countdown before enabling nitro and a once-per-second HUD refresh loop.
 * Score, player and the static Instance are shared with enemies and managers through this object.
 * GameOver freezes the elapsed time, switches child enemies to fast run, stops the manager
 * coroutines, and three seconds later records a new best, shows the menu and may show an ad.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	[HideInInspector] public PlayerController player;
	[HideInInspector] public EVP.VehicleController vehicle;
	public GameObject scoreTextTemplate;
	public EVP.VehicleCameraController cameraController;
	public EnemyManager enemyManager;
	public ParallaxManager parallaxManager;
	public PubManager pubManager;

	public GameObject NitroEffect;
	private float gameStartTime;
	private float gameOverTime;
	[HideInInspector] public bool IsInitialized;
	[HideInInspector] public int score;

	private static GameManager _instance = null;
	
	public static GameManager Instance { get { return _instance; } }

	public Material[] skyboxs;

	/// <summary>
	/// Counts from the moment StartGame begins, so it includes environment loading and the
	/// four-second countdown, and stops at game over.
	/// </summary>
	public float ElapsedTime {
		// A positive gameOverTime means GameOver has run, so the value stops growing: with a start
		// at 10 s and game over at 70 s it returns 60 from then on, while before game over it
		// follows Time.time.
		get {return (gameOverTime > 0 ? gameOverTime : Time.time) - gameStartTime;}
	}

	void Awake() 
	{
		// The first instance to wake keeps the slot; any later one destroys its whole GameObject
		// and returns before it can overwrite _instance.
		if (_instance != null && _instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			_instance = this;
		}
	}
	
	// Use this for initialization
	void Start () {
		IsInitialized = false;
		GameHelper.Instance.AdManager.CacheFullScreen();
		StartCoroutine(StartGame());
	}
	
	public IEnumerator StartGame() {
		Debug.Log("Start Game");
		// The integer overload of Random.Range excludes its upper bound, so the index runs from 0
		// to Length - 1.
		RenderSettings.skybox = skyboxs[Random.Range(0,skyboxs.Length)];
		gameStartTime = Time.time;
		GameHelper.Instance.playerInfo.BuildEndlessCarInfo();
		
		if(GameHelper.Instance.playerInfo.endlessCarInfo == null)
			IngameMenuManager.Instance.messageText.text = "Endless Car Info is null";
		else
			IngameMenuManager.Instance.messageText.text = "Endless Car Info OK";
		
		if(GameHelper.Instance.playerInfo.carInfo == null)
			IngameMenuManager.Instance.messageText.text = "Car Info is null";
		else
			IngameMenuManager.Instance.messageText.text = "Car Info is OK";
		// Same exclusive upper bound, so any index into endlessLevels can be chosen.
		GameHelper.Instance.playerInfo.selectedEndlessLevelIndex = Random.Range(0,GameHelper.Instance.playerInfo.endlessLevels.Length);
		
		// Enemy run loops and the HUD loop continue only while gamestatus is RUN, so it is set
		// before they start.
		APIConsts.gamestatus = (int)GameState.RUN;
		Resources.UnloadUnusedAssets();
		// CreateEnvironment is started, not awaited; its IsInitialized flag is polled further
		// down.
		StartCoroutine(parallaxManager.CreateEnvironment());
		yield return new WaitForSeconds(0.1f);
		// StartCoroutine runs CreatePlayer up to its first yield at once, so player and vehicle
		// are assigned before CreateEnemy runs on the next line.
		StartCoroutine(CreatePlayer());
		enemyManager.CreateEnemy();
		// Polls every 0.1 s; ParallaxManager sets IsInitialized only after loading its blocks and
		// waiting a further 2 s.
		while(!parallaxManager.IsInitialized) {
			yield return new WaitForSeconds(0.1f);
		}
		pubManager.StartGame();
		IngameMenuManager.Instance.ShowLoadingAnim(false);
		// i runs 1, 2, 3, so the HUD shows "3", "2", "1" one second apart, then "Get Ready!" for
		// one more second.
		for(int i = 1; i < 4; i++) {
			Utils.PlaySound(GameConst.GameSound.megaup1);
			IngameMenuManager.Instance.hudMenu.ShowCountdownText((4-i)+"");
			yield return new WaitForSeconds(1f);
		}
		Utils.PlaySound(GameConst.GameSound.v_getready);
		IngameMenuManager.Instance.hudMenu.ShowCountdownText("Get Ready!");
		yield return new WaitForSeconds(1f);
		// IsInitialized turns true only once the whole countdown has ended.
		IsInitialized = true;
		Debug.Log("Game Ready");
		IngameMenuManager.Instance.hudMenu.ShowCountdownText("");
		player.ActiveNitro(true);
		StartCoroutine(MainGameThread());
	}
	
	IEnumerator CreatePlayer() {
		PlayerInfo playerInfo = GameHelper.Instance.playerInfo;
		// selectedCarIndex chooses the car record, and its carname names the prefab folder entry
		// loaded below.
		CarInfo carselected = playerInfo.carInfo[playerInfo.selectedCarIndex];
		
		Debug.Log("Create Player:" + playerInfo.selectedCarIndex);
		
		GameObject playertemplate = Resources.Load<GameObject>("Prefab/Players/" + carselected.carname);
		
		GameObject go = (GameObject) Instantiate(playertemplate,Vector3.zero,Quaternion.identity);
		go.name = "Player";
		player = go.GetComponent<PlayerController>();
		player.playerHealth = carselected.armor;
		vehicle = player.objNormalCar.GetComponent<EVP.VehicleController>();
		cameraController.target = player.objNormalCar.transform;
		// The player is parented first, so the position and rotation set next are relative to this
		// manager.
		player.transform.parent = transform;
		player.nitro_camera = NitroEffect;
		go.transform.localPosition = new Vector3(0f,1f,15f);
		go.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Resources.UnloadUnusedAssets();
		
		yield return new WaitForSeconds(0.5f);
		// Full throttle is applied only after a half-second wait.
		vehicle.throttleInput = 1;
		IngameMenuManager.Instance.hudMenu.UpdateText(Instance.score+"",player.playerHealth,player.playerHealthOriginal,player.NukeCount,player.weapons.weapons[0].currentAmmo);
		yield return null;
	}
	
	public void GameOver() {
		gameOverTime = Time.time;
		// Only enemies parented under this manager's object are found.
		EnemyController[] enemies = GetComponentsInChildren<EnemyController>();
		foreach(EnemyController enemy in enemies) {
			enemy.OnFastRun();
		}
		// Stopping these coroutines ends the background recycling loop and any running manager
		// routines.
		pubManager.StopAllCoroutines();
		parallaxManager.StopAllCoroutines();
		enemyManager.StopAllCoroutines();
		StartCoroutine(ShowGameoverMenu());
		
	}
	
	public void OnDestroyEnemy(EnemyController enemy) {
		// A flashing score popup appears where the enemy was destroyed.
		GameObject scoreText = (GameObject) Instantiate(scoreTextTemplate,enemy.transform.position,Quaternion.identity);
		TextFlashing flashScore = scoreText.GetComponent<TextFlashing>();
		flashScore.StartFlashing(true,5);
		score += enemy.score;
		flashScore.Text = enemy.score + "";
		IngameMenuManager.Instance.hudMenu.UpdateText(score+"",player.playerHealth,player.playerHealthOriginal,player.NukeCount,player.weapons.weapons[0].currentAmmo);
	}
	
	IEnumerator ShowGameoverMenu() {
		yield return new WaitForSeconds(3);
		// The three-second wait lets the crash play out before the game-over sound and menu.
		GameHelper.Instance.soundManager.PlaySound(GameConst.GameSound.v_gameover+"",enmSoundType.SOUND,player.ActiveTransform.position,false);
		// Endless mode ranks by survival time and the other modes rank by score; an upload happens only
		// when the record is beaten.
		if(APIConsts.gameMode == (int)APIConsts.GameMode.ENDLESS) {
			if(APIConsts.highTime < ElapsedTime) {
				APIConsts.highTime = ElapsedTime;
				GameHelper.Instance.AltaRix.UpdateHighScoreInServer();
			}
		}else {
			if(APIConsts.highScore < score) {
				APIConsts.highScore = score;
				GameHelper.Instance.AltaRix.UpdateHighScoreInServer();
			}
		}
		IngameMenuManager.Instance.ShowGameOverMenu();
		APIConsts.dailyPlay++;
		APIConsts.totalPlay++;
		// dailyPlay is incremented before the test, so the ad shows on the 3rd, 6th, 9th play of
		// the day.
		if(APIConsts.dailyPlay %3 == 0) {
			GameHelper.Instance.AdManager.ShowFullScreen();
		}
	}
	
	IEnumerator MainGameThread() {
		// The condition is checked before each one-second wait, so one last HUD update can run
		// after gamestatus leaves RUN.
		while(APIConsts.gamestatus == (int)GameState.RUN) {
			yield return new WaitForSeconds(1);
			IngameMenuManager.Instance.hudMenu.UpdateText(Instance.score+"",player.playerHealth,player.playerHealthOriginal,player.NukeCount,player.weapons.weapons[0].currentAmmo);
		}
	}
}

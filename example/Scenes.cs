// The three scenes of the game as the Unity editor held them: each object with its components and
// the links between them. Links to other scripts are set here by hand; engine-type fields left
// unassigned (Text, Button, GameObject, AudioSource, ...) get blank placeholders through Fill.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>GameHelper and the services it names, kept across scene loads.</summary>
	public static void BuildLoading()
	{
		GameObject root = new GameObject("GameHelper");
		GameHelper helper = root.AddComponent<GameHelper>();
		Own(helper, root.transform);
		Own(helper.AltaRix, helper.AltaRix.transform);
		Own(helper.AdManager, helper.AdManager.transform);
		AdmobController admob = helper.AdManager.mAdmobController;
		admob.admobAndroid = admob.gameObject.AddComponent<AdmobAndroidController>();
		admob.admobIOS = admob.gameObject.AddComponent<AdmobIOSController>();
		admob.admobWP8 = admob.gameObject.AddComponent<AdmobWP8Controller>();
		helper.soundManager.soundTemplate = Prefabs.SoundTemplate;
		ParticleManager particles = helper.ParticleManager;
		foreach (FieldInfo f in typeof(ParticleManager).GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(particles, Prefabs.Effects[f.Name]);
		particles.groundConcreteBulletholds = new[] { Prefabs.Effects["ConcreteBullethole"] };
		particles.groundBigBulletholds = new[] { Prefabs.Effects["BigConcreteBullethole"] };
		Child(root, "SoomlaManager").AddComponent<SoomlaManager>();
		Child(root, "InternetChecker").AddComponent<InternetChecker>();
		string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "PlayerInfo.xml"));
		helper.playerDataFile = new TextAsset(xml) { name = "PlayerInfo" };
		Placeholders(root);
	}

	/// <summary>The menus of the main screen, the loading animation and the garage showcase.</summary>
	public static void BuildMainMenu()
	{
		GameObject root = new GameObject("MainMenuManager");
		MainMenuManager manager = root.AddComponent<MainMenuManager>();
		Own(manager, Child(root, "Canvas").transform);
		manager.highScoreMenu.userScoreTemplate = Prefabs.ScoreCard;
		GameObject showRoot = new GameObject("ShowCase");
		ShowCaseController show = showRoot.AddComponent<ShowCaseController>();
		show.carShowcase = Child(showRoot, "CarShowcase");
		show.carShowcase.AddComponent<ShowCaseRotation>();
		show.weaponShowcase = Child(showRoot, "WeaponShowcase");
		show.cars = Prefabs.Data.carInfo.Select(c => Child(show.carShowcase, c.carname)).ToArray();
		show.weapons = Enumerable.Range(0, Prefabs.Data.carInfo.Max(c => c.weapon.Length))
			.Select(i => Child(show.weaponShowcase, "Weapon" + i)).ToArray();
		Placeholders(root, showRoot);
	}

	/// <summary>The road: game and enemy managers, camera, background, in-game menus and controls.</summary>
	public static void BuildActionPhase()
	{
		GameObject root = new GameObject("GameManager");
		GameManager game = root.AddComponent<GameManager>();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		game.cameraController = cam.AddComponent<EVP.VehicleCameraController>();
		Own(game, root.transform);
		game.scoreTextTemplate = Prefabs.ScoreText;
		game.NitroEffect = Child(cam, "NitroEffect");
		game.NitroEffect.SetActive(false);
		game.skyboxs = new[] { Prefabs.Blank<Material>("Skybox") };
		game.parallaxManager.cam = camera;
		// The chase camera's pose behind the player's start (0, 1, 15). The start points and the
		// boundary behind the player ride with the camera.
		Vector3 start = new Vector3(0f, 1f, 15f);
		cam.transform.position = start + game.cameraController.offset;
		cam.transform.LookAt(start);
		game.enemyManager.GroundStartPoint = Points(cam, "GroundStart", new Vector3(-3f, 1f, 165f), new Vector3(0f, 1f, 175f), new Vector3(3f, 1f, 165f));
		game.enemyManager.AirStartPoint = Points(cam, "AirStart", new Vector3(-6f, 11f, 175f), new Vector3(0f, 13f, 185f), new Vector3(6f, 11f, 175f));
		GameObject boundary = Points(cam, "DestroyBoundary", start - new Vector3(0f, 0f, 40f))[0];
		Box(boundary, new Vector3(200f, 200f, 10f), true);
		boundary.AddComponent<DestroyObjectController>();

		GameObject ui = new GameObject("IngameMenuManager");
		IngameMenuManager menus = ui.AddComponent<IngameMenuManager>();
		Own(menus, Child(ui, "Canvas").transform);
		menus.hudMenu.nukeCopter = Prefabs.NukeCopter;
		menus.highscoreMenu.userScoreTemplate = Prefabs.ScoreCard;
		GameObject input = new GameObject("VehicleStandardInput");
		VehicleStandardInput controls = input.AddComponent<VehicleStandardInput>();
		controls.etcJoyStick = Child(input, "Joystick").AddComponent<ETCJoystick>();
		GameObject fps = new GameObject("FPSCounter");
		fps.AddComponent<FPSCounter>();
		Placeholders(root, cam, ui, input, fps);
		// The aiming targets are found at run time (EnemyManager.CheckClosestEnemy): none at start, not placeholders.
		game.enemyManager.closestEnemy = game.enemyManager.closestAirEnemy = null;
	}

	#region scene building
	/// <summary>Once the roots are wired, Fill every script under them (the plug-ins' EVP ones excepted).</summary>
	public static void Placeholders(params GameObject[] roots)
	{
		foreach (GameObject go in roots)
			foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (c.GetType().Namespace != "EVP")
					Fill(c);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Children placed at world positions, unturned.</summary>
	static GameObject[] Points(GameObject parent, string name, params Vector3[] positions)
	{
		return positions.Select((p, i) =>
		{
			GameObject go = Child(parent, name + i);
			go.transform.SetPositionAndRotation(p, Quaternion.identity);
			return go;
		}).ToArray();
	}

	/// <summary>
	/// Each unassigned field of a game-script type gets that script on its own child object under
	/// parent (the scene's sub-objects: services, managers, menus).
	/// </summary>
	public static void Own(Component c, Transform parent)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || t.Assembly != typeof(GameHelper).Assembly
				|| f.IsDefined(typeof(HideInInspector)) || (f.GetValue(c) as UnityEngine.Object) != null)
				continue;
			GameObject go = new GameObject(t.Name);
			go.transform.SetParent(parent, false);
			f.SetValue(c, go.AddComponent(t));
		}
	}

	/// <summary>
	/// Engine-type references nobody assigned (Text, Button, GameObject, AudioSource, Material, ...)
	/// get a blank placeholder, so scripts do not hit nulls; a Button gets a label Text. Fields of
	/// game-script types are links, wired by hand; hidden fields are the scripts' own.
	/// </summary>
	public static void Fill(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsInitOnly
					|| !typeof(UnityEngine.Object).IsAssignableFrom(ft) || ft.Assembly != typeof(GameObject).Assembly || ft.IsAbstract
					|| (f.GetValue(c) as UnityEngine.Object) != null)
					continue;
				if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
				{
					f.SetValue(c, Prefabs.Blank(ft, f.Name));
					continue;
				}
				GameObject go = Child(c.gameObject, f.Name);
				if (ft == typeof(Button))
					Child(go, f.Name).AddComponent<Text>();
				f.SetValue(c, ft == typeof(GameObject) ? go : ft == typeof(Transform) ? go.transform : (object)go.AddComponent(ft));
			}
	}
	#endregion
}

// The prefabs that the scripts load from Resources (players per car, enemies per name the levels
// use, traffic, background tiles per location, pickups) and the templates the scenes link to,
// built from the player data file. Art is blank: no meshes, materials or clips of substance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class Prefabs
{
	/// <summary>The player data file as the game reads it, for the names of cars, enemies and places.</summary>
	public static PlayerInfo Data;

	/// <summary>Templates the scenes link to.</summary>
	public static GameObject SoundTemplate, ScoreCard, ScoreText, NukeCopter;
	public static Dictionary<string, GameObject> Effects = new Dictionary<string, GameObject>();

	static GameObject playerBullet, rocket, orb, thunderBolt, laserBeam, enemyBullet, bomb;

	public static void Register()
	{
		using (XmlReader reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "Resources", "PlayerInfo.xml")))
			Data = (PlayerInfo)new XmlSerializer(typeof(PlayerInfo)).Deserialize(reader);
		SoundTemplate = Asset("SoundTemplate", typeof(AudioSource), typeof(SoundOnOffChecker));
		ScoreCard = Asset("UserScore", typeof(HighScoreUserController));
		ScoreText = Asset("ScoreText", typeof(TextFlashing));
		Scenes.Child(ScoreText, "Text").AddComponent<TextMesh>();
		Finish(ScoreCard);
		NukeCopter = Copter();
		Effects.Clear();
		foreach (string name in typeof(ParticleManager).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => f.Name).Concat(new[] { "ConcreteBullethole", "BigConcreteBullethole" }))
			Effects[name] = Effect(name);
		playerBullet = Projectile("Bullet", true, "Default", ProjectileType.Standard, 120f);
		rocket = Projectile("Rocket", true, "Default", ProjectileType.Seeker, 60f);
		orb = Projectile("OrbFire", true, "Default", ProjectileType.Standard, 80f);
		thunderBolt = Projectile("Thunder", true, "Default", ProjectileType.Standard, 100f);
		laserBeam = Projectile("Laser", true, "Default", ProjectileType.Standard, 200f);
		enemyBullet = Projectile("EnemyBullet", false, "EnemyWeapon", ProjectileType.Seeker, 60f);
		bomb = Projectile("Bomb", false, "EnemyWeapon", ProjectileType.NormalBomb, 30f);

		for (int i = 0; i < Data.carInfo.Length; i++)
			Resources.Register("Prefab/Players/" + Data.carInfo[i].carname, Player(Data.carInfo[i].carname, (EVP.CarModel)Math.Min(i, 2)));
		Level[] levels = Data.singlelevel.Concat(Data.endlessLevels.SelectMany(e => e.levels)).ToArray();
		foreach (Enemy enemy in levels.SelectMany(l => l.waves).SelectMany(w => w.enemys).GroupBy(e => e.enemyname + e.enemyType).Select(g => g.First()))
			if (enemy.enemyType != EnemyType.Traffic)
				Resources.Register("Prefab/" + enemy.enemyType + "/" + enemy.enemyname, EnemyPrefab(enemy.enemyname, enemy.enemyType));
		foreach (string name in new[] { "TrafficCar", "TrafficTruck" })
			Resources.Register("Prefab/Traffic/" + name, EnemyPrefab(name, EnemyType.Traffic));
		foreach (string location in levels.Select(l => l.location).Distinct())
		{
			Resources.Register("Prefab/BackGround/" + location + "/start", Tile(location + "_start", LayerStyle.start));
			Resources.Register("Prefab/BackGround/" + location + "/loops/loop1", Tile(location + "_loop1", LayerStyle.loop));
			Resources.Register("Prefab/BackGround/" + location + "/loops/loop2", Tile(location + "_loop2", LayerStyle.loop));
			Resources.Register("Prefab/BackGround/" + location + "/end", Tile(location + "_end", LayerStyle.end));
		}
		foreach (PubType type in Enum.GetValues(typeof(PubType)))
		{
			GameObject pub = Asset(type.ToString());
			pub.AddComponent<Pub>().pubType = type;
			pub.AddComponent<ObjectRotate>().direction = Vector3.up;
			Scenes.Box(pub, new Vector3(2f, 2f, 2f), true);
			Resources.Register("Prefab/Pubs/" + type, Finish(pub));
			// After Finish, so that the label's cameraToUse gets no placeholder camera: it uses the main camera.
			Scenes.Child(pub, "Label").AddComponent<ObjectLabel>().GetComponent<GUIText>().text = type.ToString();
		}
	}

	#region players
	/// <summary>
	/// A car of the data file: the car form with its guns, the tank and truck forms, the shield and
	/// nitro effects; one WeaponSystem with seven slots as BatMobileController maps them.
	/// </summary>
	static GameObject Player(string name, EVP.CarModel model)
	{
		GameObject root = Asset(name);
		BatMobileController player = root.AddComponent<BatMobileController>();
		player.CarModel = model;
		player.deathMaterial = Blank<Material>("Death");

		player.objNormalCar = Body(root, "Car", "Player", new Vector3(2f, 1.5f, 4f));
		player.objNormalCar.AddComponent<EVP.VehicleController>();
		player.objNormalCar.AddComponent<EVP.VehicleAudio>();
		GameObject gunLeft = Part(player.objNormalCar, "MinigunLeft", new Vector3(-0.6f, 0.8f, 0f));
		GameObject gunRight = Part(player.objNormalCar, "MinigunRight", new Vector3(0.6f, 0.8f, 0f));
		player.miniGunObjects = new[] { gunLeft, gunRight };
		player.nitro = Part(player.objNormalCar, "Nitro", new Vector3(0f, 0f, -2.5f));
		player.nitro.SetActive(false);
		player.shieldEffect = Part(player.objNormalCar, "Shield", Vector3.zero);

		player.weapons = root.AddComponent<WeaponSystem>();
		player.weapons.weapons = new[] {
			Gun(WeaponType.Projectile, playerBullet, Part(gunLeft, "Muzzle", new Vector3(0f, 0f, 3f))),
			Gun(WeaponType.Projectile, playerBullet, Part(gunRight, "Muzzle", new Vector3(0f, 0f, 3f))),
			Gun(WeaponType.Projectile, rocket, Part(player.objNormalCar, "RocketLeft", new Vector3(-1f, 1.5f, 3f))),
			Gun(WeaponType.Projectile, rocket, Part(player.objNormalCar, "RocketRight", new Vector3(1f, 1.5f, 3f))),
			Gun(WeaponType.Projectile, orb, Part(player.objNormalCar, "Orb", new Vector3(0f, 1.2f, 3f))),
			Gun(WeaponType.Thunder, thunderBolt, Part(player.objNormalCar, "Thunder", new Vector3(0f, 1.5f, 0f))),
			Gun(WeaponType.Beam, laserBeam, Part(player.objNormalCar, "Laser", new Vector3(0f, 0.4f, 3f))),
		};

		player.objTank = Part(root, "Tank", Vector3.zero);
		GameObject tankBody = Body(player.objTank, "TankBody", "Player", new Vector3(3f, 2f, 5f));
		PlayerTankController tank = tankBody.AddComponent<PlayerTankController>();
		tank.turret = Part(tankBody, "Turret", new Vector3(0f, 1.5f, 0f));
		tankBody.AddComponent<WeaponSystem>().weapons = new[] { Gun(WeaponType.Raycast, rocket, Part(tank.turret, "Muzzle", new Vector3(0f, 0f, 4f))) };

		player.objTruck = Body(root, "Truck", "Player", new Vector3(3f, 3f, 5f));
		player.objTruck.AddComponent<EVP.VehicleController>().throttleInput = 1f;
		return Finish(root);
	}

	static Weapon Gun(WeaponType type, GameObject projectile, GameObject muzzle)
	{
		return new Weapon { weaponType = type, projectile = projectile, muzzle = muzzle.transform };
	}

	/// <summary>A shot: Projectile with its Rigidbody and collider, flying at speed (no launch force).</summary>
	static GameObject Projectile(string name, bool isPlayerWeapon, string layer, ProjectileType type, float speed, GameObject go = null)
	{
		go = go ?? Asset(name);
		go.layer = LayerMask.NameToLayer(layer);
		go.AddComponent<Rigidbody>().useGravity = false;
		Scenes.Box(go, new Vector3(0.5f, 0.5f, 1f));
		Projectile shot = go.AddComponent<Projectile>();
		shot.IsPlayerWeapon = isPlayerWeapon;
		shot.projectileType = type;
		shot.damageType = DamageType.Damage;
		shot.initialForce = 0f;
		shot.speed = speed;
		shot.lifetime = 4f;
		shot.seekRate = 5f;
		shot.bulletHoleType = BulletHoleType.Concrete;
		shot.explosionSound = Blank<AudioClip>(name + "Explosion");
		return go;
	}
	#endregion

	#region enemies
	/// <summary>
	/// A ground, air or traffic enemy. The controller is the one the name calls for (Tank,
	/// Helicopter, WW2, Bomber, BoneShaker, FutureChooper, ...), else the plain one of its kind.
	/// </summary>
	static GameObject EnemyPrefab(string name, EnemyType kind)
	{
		Type[] kinds = kind == EnemyType.Air
			? new[] { typeof(HelicopterController), typeof(WW2Controller), typeof(BomberController) }
			: kind == EnemyType.Ground
			? new[] { typeof(GroundVehicleController), typeof(TankAIController), typeof(BoneShakerController), typeof(FutureChooperController) }
			: new[] { typeof(TrafficController) };
		Type controllerType = kinds.FirstOrDefault(t => name.IndexOf(t.Name.Replace("AIController", "").Replace("Controller", ""), StringComparison.OrdinalIgnoreCase) >= 0) ?? kinds[0];

		GameObject root = Body(null, name, kind == EnemyType.Air ? "AirEnemy" : kind == EnemyType.Ground ? "GroundEnemy" : "GroundTraffic", new Vector3(2.5f, 2f, 5f));
		if (kind != EnemyType.Air)
			root.AddComponent<GroundEnemyEngine>();
		EnemyController enemy = (EnemyController)root.AddComponent(controllerType);
		enemy.rootObject = root;
		enemy.enemyType = kind;
		enemy.score = kind == EnemyType.Traffic ? 0 : kind == EnemyType.Air ? 200 : 100;
		enemy.deathMatterial = Blank<Material>("Wreck");
		foreach (string speedField in new[] { "NormalRunSpeed", "FastRunSpeed", "AttackRunSpeed" })
			controllerType.GetField(speedField)?.SetValue(enemy, speedField == "FastRunSpeed" ? 40f : speedField == "NormalRunSpeed" ? 12f : 6f);
		// TankAIController.Init lifts the tank 2 above its start point: its body sits below the pivot, on the road.
		if (enemy is TankAIController)
			root.GetComponent<BoxCollider>().center = new Vector3(0f, -2f, 0f);
		if (enemy is HelicopterController)
			((HelicopterController)enemy).IsFansRotating = true;
		if (kind == EnemyType.Air)
			root.AddComponent<SoundOnOffChecker>();
		if (kind != EnemyType.Traffic)
		{
			GameObject gun = Part(root, "Gun", new Vector3(0f, 1f, 0f));
			GameObject muzzle = Part(gun, "Muzzle", new Vector3(0f, 0f, 3.5f));
			Weapon weapon = Gun(enemy is BomberController ? WeaponType.Projectile : WeaponType.Raycast, enemy is BomberController ? bomb : enemyBullet, muzzle);
			weapon.power = 100f;
			weapon.rateOfFire = 1f;
			weapon.ammoCapacity = 3;
			weapon.reloadTime = 2f;
			gun.AddComponent<WeaponSystem>().weapons = new[] { weapon };
			if (enemy is GroundVehicleController)
				((GroundVehicleController)enemy).gunModels = new[] { gun };
			if (enemy is TankAIController)
				((TankAIController)enemy).turretObjects = new[] { gun };
			if (enemy is BomberController)
				muzzle.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		}
		return Finish(root);
	}

	/// <summary>The nuke copter that the HUD's nuke button sends: it drops a NukeBomb that clears the road.</summary>
	static GameObject Copter()
	{
		GameObject root = Asset("NukeCopter");
		NukeCopterController copter = root.AddComponent<NukeCopterController>();
		// Fast enough to pass the car (30, 60 on nitro) from 50 behind and drop the bomb on the road ahead.
		copter.vehicleSpeed = 100f;
		copter.nukeBomb = Projectile("NukeBomb", true, "Default", ProjectileType.NormalBomb, 0f, Part(root, "NukeBomb", new Vector3(0f, -1f, 0f)));
		Rigidbody body = copter.nukeBomb.GetComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = true;
		Projectile shot = copter.nukeBomb.GetComponent<Projectile>();
		shot.initialForce = 1f;
		shot.lifetime = 20f;
		shot.damage = 0f;
		shot.explosion = Effect("NukeExplosion");
		return root;
	}
	#endregion

	#region scenery and templates
	/// <summary>A 100-long road tile of a location: ParallaxLayer, a renderer to be seen, the ground to land on.</summary>
	static GameObject Tile(string name, LayerStyle style)
	{
		GameObject go = Asset(name);
		go.AddComponent<ParallaxLayer>().layerStyle = style;
		go.AddComponent<MeshRenderer>().localBounds = new Bounds(new Vector3(0f, 0f, 50f), new Vector3(40f, 1f, 100f));
		go.layer = LayerMask.NameToLayer("Ground");
		go.tag = "Ground";
		Scenes.Box(go, new Vector3(40f, 1f, 100f)).center = new Vector3(0f, -0.5f, 50f);
		return Finish(go);
	}

	/// <summary>A blank effect: a ParticleSystem that plays nothing.</summary>
	static GameObject Effect(string name)
	{
		GameObject go = Asset(name);
		go.AddComponent<ParticleSystem>();
		return Finish(go);
	}

	public static T Blank<T>(string name) where T : UnityEngine.Object
	{
		return (T)Blank(typeof(T), name);
	}

	/// <summary>A blank engine asset (Material, AudioClip, ...).</summary>
	public static UnityEngine.Object Blank(Type type, string name)
	{
		UnityEngine.Object asset = type == typeof(Material) ? new Material((Shader)null) : (UnityEngine.Object)Activator.CreateInstance(type, true);
		asset.name = name;
		return asset;
	}

	/// <summary>An object with a layer, a Rigidbody without gravity and a box collider.</summary>
	static GameObject Body(GameObject parent, string name, string layer, Vector3 size)
	{
		GameObject go = parent == null ? Asset(name) : Part(parent, name, Vector3.zero);
		go.layer = LayerMask.NameToLayer(layer);
		if (layer == "Player")
			go.tag = "Player";
		go.AddComponent<Rigidbody>().useGravity = false;
		Scenes.Box(go, size);
		return go;
	}

	static GameObject Part(GameObject parent, string name, Vector3 position)
	{
		GameObject go = Scenes.Child(parent, name);
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>An object that is an asset, not part of any scene: Instantiate makes the live copies.</summary>
	public static GameObject Asset(string name, params Type[] components)
	{
		GameObject go = GameObject.CreatePrefab(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static GameObject Finish(GameObject go)
	{
		Scenes.Placeholders(go);
		return go;
	}
	#endregion
}

// The host's part: the scene Unity would load, built as its inspector and prefabs would hold it. The managers,
// the "Player" with its characters, the cameras and the cut scene are here; the track (segment prefabs, the
// generator, the tutorial lessons) is in WorldScene.cs and the NGUI menus in MenuScene.cs. Art and sound are blank
// placeholders: renderers with default materials, animations and audio clips that have only a name and a length.
// Each object is built inactive and switched on once its fields are set, so that its Awake sees them, in an order
// where what an Awake looks up already exists.
using System;
using System.IO;
using UnityEngine;

public static class GameScene
{
	/// <summary>Speeds and sizes the run is built with (the track is 10 units wide, in three lanes).</summary>
	public const float StartSpeed = 20f, PathWidth = 3f;

	public static void Build()
	{
		EngineHost.Reset();
		// The device the game runs on, where DEVICE_MAKER and DEVICE_MODEL name one.
		DeviceInfo.ManufacturerName = Environment.GetEnvironmentVariable("DEVICE_MAKER") ?? DeviceInfo.ManufacturerName;
		com.plugins.datasaver.DataSaverBinding.Model = Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? com.plugins.datasaver.DataSaverBinding.Model;
		// "GameScene" is loaded additively behind the menu; its objects are the ones built here already.
		Application.onLoadLevelAdditive = level => { };

		Make.Live(Make.Root("StatsManager")).AddComponent<StatsManager>();
		BuildAchievements();
		BuildDataManager();
		GameObject gm = Make.Root("GameManager");
		GameManager game = gm.AddComponent<GameManager>();
		game.MaxCharacters = 2;
		game.scorePerDistanceMeter = game.scorePerCoinCollected = game.scorePerPowerUp = 1;
		Make.Live(gm);
		BuildSounds();
		foreach (Type manager in new[] { typeof(LoadingManager), typeof(GameCenterEventHandler), typeof(InAppBillingManager),
			typeof(PowerUpsManager), typeof(PowerUpEffectManager), typeof(BonusMeter) })
			Make.Live(Make.Root(manager.Name)).AddComponent(manager);
		PowerUpsManager.Instance.turboSpeed = 40;

		GameObject trip = Make.Root("TripHandler");
		TripHandlerScript tripHandler = trip.AddComponent<TripHandlerScript>();
		tripHandler.numberOfTripAllowed = 2;
		tripHandler.TimeToResetTrip = 5f;
		Make.Live(trip);

		GameObject shadow = Make.Root("Shadow");
		shadow.AddComponent<MeshRenderer>();
		shadow.AddComponent<Shadow>();
		Make.Live(shadow);

		// The pursuers that close in after a trip.
		GameObject enemies = Make.Root("Enemies");
		enemies.AddComponent<MeshRenderer>();
		Make.Anim(enemies, "run", 0.8f).wrapMode = WrapMode.Loop;
		enemies.AddComponent<EnemiesHandlerScript>();
		Make.Live(enemies);

		GameObject difficulty = Make.Root("DifficultyManager");
		difficulty.AddComponent<DifficultyManager>().settingsXML = Data("DifficultySettings.xml");
		Make.Live(difficulty);

		GameObject markers = Make.Root("FriendsMarkerManager");
		markers.AddComponent<FriendsMarkerManager>().markerPrefab = Make.Prefab("FriendMarker", typeof(MeshRenderer));
		Make.Live(markers);

		SegmentsGenerator generator = WorldScene.Build();
		BuildPlayer();
		BuildCameras(generator);
		MenuScene.Build();
		CutSceneCameraScript.instance.mainMenu = GameObject.Find("MainMenu");

		// The debug overlay and the frame counter: the overlay is switched off in the inspector unless DEBUG_OVERLAY
		// is 1, and the counter shows only on a tester's device (the "Testing" setting).
		GameObject debug = Make.Root("DebugTools");
		debug.AddComponent<GUIText>();
		debug.AddComponent<HUDFPS>().fpsLable = Make.Child(debug, "FpsLabel", Vector3.zero).AddComponent<UILabel>();
		LDT overlay = debug.AddComponent<LDT>();
		overlay.isTestScreenEnabled = Environment.GetEnvironmentVariable("DEBUG_OVERLAY") == "1";
		// Its difficulty presets; the world has no rooftop piece, so RooftopOnly lays no obstacles, like Turns and StraightOnly.
		overlay.obstacleWithPowerUps = Data("AllObstacles.xml");
		overlay.TeeSettings = Data("WallRunOnly.xml");
		overlay.turnsSettings = overlay.StrightOnlySettings = overlay.RooftopOnly = Data("NoObstacles.xml");
		overlay.BreakableObstacleOnlySettings = Data("BreakableOnly.xml");
		Make.Live(debug);
	}

	/// <summary>A data file shipped with the game (002_part/data, an embedded resource of the game's assembly).</summary>
	static TextAsset Data(string file)
	{
		System.Reflection.Assembly game = typeof(GameManager).Assembly;
		string name = Array.Find(game.GetManifestResourceNames(), n => n.EndsWith("." + file));
		using (StreamReader reader = new StreamReader(game.GetManifestResourceStream(name)))
			return new TextAsset(reader.ReadToEnd());
	}

	static void BuildDataManager()
	{
		GameObject go = Make.Root("DataManager");
		DataManager data = go.AddComponent<DataManager>();
		// Prices by UtilitiesTypes (wings, dash, sprint) and by power-up level 0..maxPowerUp.
		data.UtitltiesPurchaseAmount = new[] { 1500, 500, 1000 };
		data.maxPowerUp = 5;
		data.PowerUpsLevelAmmounts = new[] { 250, 500, 1000, 2500, 5000, 10000 };
		data.PowerUpsAmmounts = new[] { 250, 250, 250, 250, 250, 250 };
		data.defaultPackagesPrices = new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99", "$2.99" };
		data.StoreKitPackagesCoins = new[] { 5000, 12000, 35000, 80000, 200000, 25000 };
		data.coinsOnFBShare = 500;
		data.coinsOnTweet = 500;
		data.coinsOnVungleVideo = 250;
		data.coinsOnPocketPanda = 1000;
		Make.Live(go);
	}

	static void BuildAchievements()
	{
		string[] names = {
			"Play 10 games", "Run 1,000 meters in a single run", "Collect 250 coins in a single run", "Jump 100 times in a single run",
			"Score 5,000 points in a single run", "Break 10 vases in a single run", "Make 100 turns in a single run",
			"Use a Ninja Dash Powerup", "Pick up 3 Magnets in single run", "Pick up 3 Boosts in single run",
			"Pick up 3 Invisibility in single run", "Pick up 3 Mega Coins in single run", "Trip 10 times without dying in a single run",
			"Run 1,000 meters without tripping", "Run 1,000 meters without collecting any stars", "Run 5,000 meters in total",
			"Collect 1,000 ninja stars in total", "Score 10,000 points in total", "Collect 500 ninja stars in a single run",
			"Run 2,000 meters in a single run", "Score 25,000 points in a single run", "Play 100 games", "Use resurrection powerup 5 times",
			"Trip 20 times in a single run without dying", "Run 2,000 meters without collecting any stars", "Run 20,000 meters in total",
			"Collect 10,000 coins in total", "Score 50,000 points in total", "Fully Upgrade Golden Helmet Powerup",
			"Fully Upgrade Vortex Powerup", "Fully Upgrade Shadow Form Powerup", "Fully Upgrade Ninja Sprint Powerup",
			"Fully Upgrade Ninja Stars Powerup", "Collect 1,000 ninja stars in a single run", "Run 5,000 meters in a single run",
			"Run 4,000 meters without tripping", "Run 4,000 meters without collecting any stars", "Score 100,000 points in a single run",
			"Play 250 games", "Run 50,000 meters in total", "Collect 50,000 ninja stars in total", "Score 250,000 points in total",
			"Collect 2,000 ninja stars in a single run", "Run 10,000 meters in a single run", "Run 8,000 meters without collecting any stars",
			"Score 250,000 points in a single run", "Play 500 games", "Run 100,000 meters in total", "Collect 100,000 ninja stars in total",
			"Score 1,000,000 points in total", "Collect 5,000 ninja stars in a single run", "Run 20,000 meters in a single run",
			"Run 10,000 meters without collecting any stars", "Run 16,000 meters without tripping", "Score 1,000,000 points in a single run",
			"Play 1,000 games", "Run 1,000,000 meters in total", "Collect 500,000 ninja stars in total", "Score 10,000,000 points in total",
		};
		// The secret ones tell what earns them only once earned.
		string[] secrets = {
			"Crash through 2 vases in a run without tripping", "Crash through 5 vases in a run without tripping",
			"Crash through 10 vases in a run without tripping", "Take 10 T-turns in a row to the same side",
			"Take 25 T-turns in a row to the same side", "Take 50 T-turns in a row to the same side",
			"Slide 100 meters in a single run", "Slide 250 meters in a single run", "Slide 500 meters in a single run",
		};
		Achievement[] all = new Achievement[names.Length + secrets.Length];
		for (int i = 0; i < all.Length; i++)
		{
			bool secret = i >= names.Length;
			string name = secret ? "SECRET MULTIPLIER" + (i - names.Length + 1) + "!" : names[i];
			// Each check adds 100 on success; the resurrection one adds the uses of the run.
			all[i] = new Achievement { Name = name, Description = secret ? secrets[i - names.Length] : name,
				TargetProgress = name == "Use resurrection powerup 5 times" ? 5f : 100f };
		}
		GameObject go = Make.Root("AchievementManager");
		AchievementManager manager = go.AddComponent<AchievementManager>();
		manager.Achievements = all;
		manager.EarnedSound = new AudioClip("ObjectiveEarned", 1.2f);
		Make.Live(go);
	}

	static void BuildSounds()
	{
		GameObject go = Make.Root("SoundsManager");
		go.AddComponent<AudioSource>().playOnAwake = false;
		SoundsManager sounds = go.AddComponent<SoundsManager>();
		sounds.numberOfAudioSources = 8;
		sounds.backgroundSounds = Array.ConvertAll(Enum.GetNames(typeof(SoundsManager.BackgroundMusicSoundsEnum)), n => new AudioClip(n, 90f));
		var defaults = new System.Collections.Generic.List<SoundsManager.ListOfSounds>();
		foreach (SoundsManager.LevelSoundsEnum id in Enum.GetValues(typeof(SoundsManager.LevelSoundsEnum)))
		{
			string n = id.ToString();
			float length = n.EndsWith("Loop") ? 2f : n.StartsWith("StarGet") ? 0.3f : id == SoundsManager.LevelSoundsEnum.GameOver ? 2.5f
				: id == SoundsManager.LevelSoundsEnum.CountDown ? 3f : 0.6f;
			defaults.Add(new SoundsManager.ListOfSounds { soundID = id, soundClip = new AudioClip(n, length) });
		}
		// The second character has a voice of its own for a few sounds; the rest come from Default.
		var voice = new System.Collections.Generic.List<SoundsManager.ListOfSounds>();
		foreach (SoundsManager.LevelSoundsEnum id in new[] { SoundsManager.LevelSoundsEnum.PlayerJump, SoundsManager.LevelSoundsEnum.TripDeath,
			SoundsManager.LevelSoundsEnum.PlayerFalling })
			voice.Add(new SoundsManager.ListOfSounds { soundID = id, soundClip = new AudioClip(id + "_Option1", 0.6f) });
		sounds.listOfSoundOptions = new System.Collections.Generic.List<SoundsManager.ListOfSoundOptions> {
			new SoundsManager.ListOfSoundOptions { soundOption = SoundsManager.SoundOptionsEnum.Default, soundsList = defaults },
			new SoundsManager.ListOfSoundOptions { soundOption = SoundsManager.SoundOptionsEnum.Option1, soundsList = voice },
		};
		sounds.wallSteps = Steps("Wall");
		sounds.roofSteps = Steps("Roof");
		sounds.stoneSteps = Steps("Stone");
		sounds.woodSteps = Steps("Wood");
		Make.Live(go);
	}

	static AudioClip[] Steps(string ground)
	{
		return new[] { new AudioClip(ground + "Step1", 0.2f), new AudioClip(ground + "Step2", 0.2f), new AudioClip(ground + "Step3", 0.2f) };
	}

	static void BuildPlayer()
	{
		Transform target = new GameObject("PlayerCameraTarget").transform;
		GameObject go = Make.Root("Player");
		go.tag = "Player";
		// The feet are at the object's position; a slide halves the height.
		CharacterController body = go.AddComponent<CharacterController>();
		body.radius = 0.4f;
		body.height = 2f;
		body.center = new Vector3(0, 1, 0);
		PlayerController controller = go.AddComponent<PlayerController>();
		controller.cameraTarget = target;
		controller.deathSmokePrefab = Make.Prefab("DeathSmoke", typeof(MeshRenderer), typeof(DestroyAfterTime));
		controller.deathSmokePrefab.GetComponent<DestroyAfterTime>().lifeTime = 3f;
		controller.startSpeed = controller.wantedSpeed = StartSpeed;
		controller.MaxSpeed = 30f;
		controller.acceleration = 0.05f;
		controller.speedDamping = 2f;
		controller.jumpHeight = 2.5f;
		controller.gravity = 30f;
		controller.pathWidth = PathWidth;
		controller.camDist = 7f;
		controller.camPosAngle = 20f;
		Player player = go.AddComponent<Player>();
		player.Characters = new[] { Character(go, "Character1", SoundsManager.SoundOptionsEnum.Default),
			Character(go, "Character2", SoundsManager.SoundOptionsEnum.Option1) };
		GameObject shuriken = Make.Prefab("Shuriken", typeof(MeshRenderer), typeof(SphereCollider), typeof(Shuriken));
		shuriken.layer = 13;
		shuriken.GetComponent<SphereCollider>().isTrigger = true;
		shuriken.GetComponent<SphereCollider>().radius = 0.4f;
		player.shurikenPrefab = shuriken;
		Make.Live(go);
	}

	/// <summary>A character model: its animations, body material, boost fire strip and magnet particles.</summary>
	static PlayerCharacter Character(GameObject player, string name, SoundsManager.SoundOptionsEnum voice)
	{
		GameObject go = Make.Child(player, name, Vector3.zero);
		go.AddComponent<MeshRenderer>();
		Make.Anim(go, "idle", 2f, "run", 0.8f, "jump", 0.9f, "slide", 1f, "trip", 0.6f, "fall", 1f, "runOnWall", 0.8f,
			"deathNoJump", 1.2f, "deathBadJump", 1.2f, "deathNoSlide", 1.2f, "deathTrip", 1.5f);
		PlayerCharacter character = go.AddComponent<PlayerCharacter>();
		character.materialGO = go;
		character.soundOption = voice;
		character.boostFireObj = Make.Child(go, "BoostFire", new Vector3(0, 1, -0.5f));
		character.boostFireObj.AddComponent<MeshRenderer>();
		GameObject magnet = Make.Child(go, "Magnet", new Vector3(0, 1, 0));
		character.magnetParticleScript = magnet.AddComponent<ParticleAtrractor>();
		GameObject particles = Make.Child(magnet, "MagnetParticles", Vector3.zero);
		for (int i = 0; i < 4; i++)
			Make.Child(particles, "Particle" + i, new Vector3(i % 2 == 0 ? -1.5f : 1.5f, 0.5f * i, 1f)).AddComponent<MeshRenderer>();
		particles.SetActive(false);
		character.magnetParticleScript.p = particles.transform;
		return character;
	}

	/// <summary>The follow camera behind the player, the cut-scene camera of the menu and run start, the sky and the sun.</summary>
	static void BuildCameras(SegmentsGenerator generator)
	{
		GameObject main = Make.Root("Main Camera");
		main.tag = "MainCamera";
		Camera camera = main.AddComponent<Camera>();
		FollowCam follow = main.AddComponent<FollowCam>();
		follow.playerY = 0f;
		follow.cameraY = 1.5f;
		Make.Live(main);

		GameObject sky = Make.Root("Skybox");
		sky.AddComponent<MeshRenderer>();
		sky.AddComponent<MySkybox>().mainCam = camera;
		Make.Live(sky);
		new GameObject("Directional Light").AddComponent<Light>();

		GameObject cutCamera = new GameObject("CutSceneCamera");
		cutCamera.AddComponent<Camera>();
		GameObject go = Make.Root("CutScene");
		CutSceneCameraScript cut = go.AddComponent<CutSceneCameraScript>();
		cut.cutSceneCamera = cutCamera;
		cut.mainCamera = main;
		cut.startSegment = generator.pagodaStartSegment.GetComponent<OnTriggerSendEventToObjectScript>();
		cut.ExtendedSegment = GameObject.Find("ExtendedSegment");
		cut.mySkyboxRef = MySkybox.Instance;
		// Poses relative to the start segment: the fly-in from afar, the menu view of the player at the pagoda,
		// and the high point of the run start before the camera drops in behind the player.
		cut.OnStartGamePos = new Vector3(0, 25, -60);
		cut.OnStartGameRotation = new Vector3(25, 0, 0);
		cut.OnMenuWayMiddlePos = new Vector3(0, 10, -25);
		cut.OnMenuPos = new Vector3(0, 3, -8);
		cut.OnMenuRotation = new Vector3(10, 0, 0);
		cut.OnRunAnimationMaxPos = new Vector3(0, 9, -14);
		cut.OnRunAnimationMaxRotation = new Vector3(30, 0, 0);
		cut.StartGameToMenuInterval = 3f;
		cut.MenuToRunMaxPosInterval = 0.8f;
		cut.RunMaxPosToPlayerInterval = 0.8f;
		Make.Live(go);
	}
}

/// <summary>Small builders for scene objects and prefabs.</summary>
static class Make
{
	/// <summary>A scene object that stays inactive until Live: components added meanwhile wake only then.</summary>
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static GameObject Live(GameObject go)
	{
		go.SetActive(true);
		return go;
	}

	/// <summary>A child at a local position, turned by yaw degrees; it joins a prefab when its parent is one.</summary>
	public static GameObject Child(GameObject parent, string name, Vector3 position, float yaw = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}

	/// <summary>A box: a child at center with a collider of size (a trigger, or solid ground) and, if seen, a renderer.</summary>
	public static GameObject Box(GameObject parent, string name, Vector3 center, Vector3 size, bool trigger, bool seen = true)
	{
		GameObject go = Child(parent, name, center);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		if (seen)
			go.AddComponent<MeshRenderer>();
		return go;
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = EngineHost.NewPrefab(name);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>An Animation with clips given as name, length, name, length…</summary>
	public static Animation Anim(GameObject go, params object[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2)
			animation.AddClip((string)clips[i], Convert.ToSingle(clips[i + 1]));
		return animation;
	}
}

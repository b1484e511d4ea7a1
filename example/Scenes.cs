// The game's scenes, built as the engine loads them: only the objects that the scripts find by name or are
// handed in their fields, with blank placeholders for the art. UI cameras see 300 units above and below.
using UnityEngine;

/// <summary>
/// Maps scene names to builder methods that Host.Load runs while Host.loading is set, so no script
/// wakes until the whole scene stands; Load then wakes the active ones.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before the first Host.Load, which looks the name up in this table; a name
	/// registered twice keeps its last builder.
	/// </summary>
	public static void Register()
	{
		Host.Register("new_mainmenu", MainMenu);
		Host.Register("new_level", Level);
		Host.Register("sample", Sample);
	}

	// Positions are given from the parent's.
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// The offset is added to where the parent is now: in Level, Arm at (-380, -250, 12) under
		// UiCamera, which sits at (0, 1000, 0), lands at (-380, 750, 12).
		go.transform.position = new Vector3(x, y, z) + (parent == null ? Vector3.zero : parent.transform.position);
		// Once parented, each later move of the parent shifts this object by the same amount,
		// which is how the UI follows the camera.
		if(parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns its argument so it can wrap Make inline; scripts on an inactive object or its
	/// children don't wake at load, and GameObject.Find skips them until something activates the
	/// object.
	/// </summary>
	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static TextMesh Text(string name, float x, float y, GameObject parent, string text = "")
	{
		TextMesh mesh = Make(name, x, y, 10, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		// A trigger box is lifted by half its height so it rests on the object's position: the
		// 4-unit tree box spans 0 to 4 above it, while a solid box such as the floor's is centred
		// on it.
		box.center = new Vector3(0, trigger ? size.y / 2 : 0, 0);
		box.isTrigger = trigger;
		return box;
	}

	// A sprite that the UI camera's taps reach (layer 8), 10 units in front of it.
	static GameObject Sprite(string name, float x, float y, GameObject parent, float width = 100)
	{
		GameObject go = Make(name, x, y, 10, parent);
		go.layer = 8;
		go.AddComponent<exSprite>();
		// Each sprite's box is 50 tall and 1 deep; only the width varies, 320 for the ad banner.
		Box(go, new Vector3(width, 50, 1));
		return go;
	}

	static GameObject Button(string name, float x, float y, GameObject parent)
	{
		GameObject go = Sprite(name, x, y, parent);
		go.AddComponent<MenuBut>();
		return go;
	}

	static void MainMenu()
	{
		// Program's Tap finds this object by name and uses its Camera to turn a named object's
		// position into a screen point, so a scene tapped by object name needs an active UiCamera.
		GameObject ui = Make("UiCamera", 0, 0, 0);
		ui.AddComponent<Camera>();
		StartGameMenu menu = ui.AddComponent<StartGameMenu>();
		ui.AddComponent<gamead>();
		// Prefabs are kept out of Host.objects, so their scripts neither wake nor update;
		// components added to them, such as this AudioSource and the PlayMy below, come alive only
		// in copies made by Instantiate.
		menu.ButObject = Host.Prefab("ButObject");
		menu.ButObject.AddComponent<AudioSource>();
		menu.AdObj = Host.Prefab("AdObj");
		menu.AdObj.AddComponent<PlayMy>();
		Button("PlayBut", 0, 60, ui);
		menu.MoreObject = Button("MoreBut", 400, 120, ui);
		menu.Leaderobject = Button("LeaderBut", 400, 40, ui);
		menu.Shareobject = Button("ShareBut", 400, -40, ui);
		Button("copyright", 0, -270, ui);

		ManageAd ads = Make("ManageAd", 0, 0, 0).AddComponent<ManageAd>();
		// Fills each slot ManageAd's array already has, numbering names from 1: slot 0 becomes
		// "built-in ad 1".
		for(int i = 0; i < ads.LocalTex.Length; i++) ads.LocalTex[i] = new Texture2D { name = "built-in ad " + (i + 1) };
		GameObject banner = Sprite("AdBanner", 0, -180, ui, 320);
		// The Renderer gives Show a picture to report once a texture is set on its material.
		banner.AddComponent<Renderer>();
		banner.AddComponent<AdClick>();

		MenuBehaivior weather = Make("MenuBehaivior", 0, 0, 0).AddComponent<MenuBehaivior>();
		// Fog, Rain and the three particle objects sit at the scene root at z 20, behind the UI's
		// z 10, and the particle objects start inactive.
		weather.FogObj = Make("Fog", 0, 0, 20);
		weather.RainObj = Make("Rain", 0, 0, 20);
		StartGame particles = Make("StartGame", 0, 0, 0).AddComponent<StartGame>();
		particles.ParObjArray = new GameObject[] { Inactive(Make("Sparks", 0, 0, 20)), Inactive(Make("Leaves", 0, 0, 20)), Inactive(Make("Bats", 0, 0, 20)) };
	}

	static void Level()
	{
		// The player runs along +x, with the main camera behind it.
		GameObject player = Make("Player", 0, 1, 0);
		// Turned 90 degrees about y, the player's local forward (0, 0, 1) becomes world (1, 0, 0),
		// so Translate(Vector3.forward) moves it along +x.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		PlayerAutoMove runner = player.AddComponent<PlayerAutoMove>();
		player.AddComponent<CharacterMotor>();
		// A solid box, so when a trigger box such as a tree's or a zombie's starts to overlap it,
		// the player's scripts get OnTriggerEnter as well as the trigger's.
		Box(player, new Vector3(1, 2, 1));
		runner.TurnSound = player.AddComponent<AudioSource>();
		// Placed at world (-10, 5, 0) and parented to the player, so it keeps that offset as the
		// player moves.
		GameObject mainCamera = Make("Main Camera", -10, 4, 0, player);
		mainCamera.tag = "MainCamera";

		Box(Make("0::Floor", 0, 0, 0), new Vector3(50, 1, 50));
		InfiniteTerrain terrain = Make("InfiniteTerrain", 0, 0, 0).AddComponent<InfiniteTerrain>();
		GameObject floor = Host.Prefab("Floor");
		Box(floor, new Vector3(50, 1, 50));
		terrain.Terrains = new Transform[] { floor.transform };
		terrain.Player = player.transform;

		GameObject tree = Host.Prefab("Tree");
		// Tree and zombie boxes are triggers, so a copy reports its first overlap with the
		// player's box to both sides.
		Box(tree, new Vector3(4, 4, 4), true);
		Make("TreeSpawner", 0, 0, 0).AddComponent<TreeSpawner>().Trees = new Transform[] { tree.transform };
		GameObject zombie = Host.Prefab("Zombie");
		Box(zombie, new Vector3(2, 2, 2), true);
		ZombieSpawner zombies = Make("ZombieSpawner", 0, 0, 0).AddComponent<ZombieSpawner>();
		zombies.Zombies = new Transform[] { zombie.transform };
		zombies.ZombieSounds = new AudioClip[] { new AudioClip { name = "growl" }, new AudioClip { name = "moan" } };

		ScreenTap tap = Make("ScreenTap", 0, 0, 0).AddComponent<ScreenTap>();
		tap.myCamera = mainCamera.transform;
		tap.player = player.transform;

		// The UI follows the main camera, kept 1000 units above the world.
		GameObject follow = Make("ButFollowCm", 0, 0, 0);
		follow.AddComponent<ButFollowCm>();
		// Set 1000 units above ButFollowCm and made its child, so the whole UI moves wherever that
		// object moves; GameOverTitle, at (0, 150, 10) from here, starts at world (0, 1150, 10).
		GameObject ui = Make("UiCamera", 0, 1000, 0, follow);
		ui.AddComponent<Camera>();
		GameOver over = ui.AddComponent<GameOver>();
		runner.gd = ui.AddComponent<gamead>();
		over.hudScript = ui.AddComponent<HUD>();
		over.TitleObj = Text("GameOverTitle", 0, 150, ui, "GAME OVER").gameObject;
		over.CurTxt = Text("CurScore", 0, 80, ui);
		over.CurScoreObj = over.CurTxt.gameObject;
		over.BestTxt = Text("BestScore", 0, 30, ui);
		over.BestScoreObj = over.BestTxt.gameObject;
		over.NowTxt = Text("NowScore", 0, 270, ui);
		over.AgainObj = Button("AgainBut", -150, -100, ui);
		over.MenuObj = Button("MenuBut", 0, -100, ui);
		over.SubmitObj = Button("SubmitBut", 150, -100, ui);
		over.PauseButObj = Button("PauseBut", 400, 250, ui);
		// The pause and rate buttons are children of inactive panels, so while a panel is hidden
		// GameObject.Find misses them and Program's Tap treats their name as a GUI button's text
		// instead.
		over.PauseObj = Inactive(Make("PausePanel", 0, 0, 0, ui));
		Button("ResumeBut", -100, 0, over.PauseObj);
		Button("PauseMenuBut", 100, 0, over.PauseObj);
		over.RateObj = Inactive(Make("RatePanel", 0, 0, 0, ui));
		Text("RateText", 0, 50, over.RateObj, "Rate the game?");
		Button("YesRateBut", -100, -50, over.RateObj);
		Button("NoRateBut", 100, -50, over.RateObj);
		over.BloodObj = Inactive(Make("Blood", 0, 0, 12, ui));
		over.ArmObj = Make("Arm", -380, -250, 12, ui);
		// Started during the build, before any script has woken.
		over.RunClip = Make("RunSound", 0, 0, 0, ui).AddComponent<AudioSource>();
		over.RunClip.Play();
		over.DeadClip = Make("DeadSound", 0, 0, 0, ui).AddComponent<AudioSource>();
		over.ChuaiClip = Make("ChuaiSound", 0, 0, 0, ui).AddComponent<AudioSource>();
		// The hint waits above the screen until it drops in.
		over.mh = Make("MeterHints", 0, 400, 10, ui).AddComponent<MeterHints>();
		over.mh.GoodAs = over.mh.gameObject.AddComponent<AudioSource>();
		// GoodTxt is a child of the hint, so it moves with it as the hint drops in.
		over.GoodTxt = Text("GoodTxt", 0, 0, over.mh.gameObject);
	}

	/// <summary>
	/// Builds no UiCamera and no tappable sprites, only the sample scripts and their path.
	/// </summary>
	static void Sample()
	{
		GameObject mover = Make("MoveSample", 0, 0, 0);
		iTweenPath path = mover.AddComponent<iTweenPath>();
		path.pathName = "Path1";
		// Four nodes, climbing and dropping 2 units for every 3 units of x, from (0, 0, 0) to (9,
		// 2, 0).
		path.nodes = new Vector3[] { new Vector3(0, 0, 0), new Vector3(3, 2, 0), new Vector3(6, 0, 0), new Vector3(9, 2, 0) };
		mover.AddComponent<MoveSample>();
		Make("RotateSample", 0, -3, 0).AddComponent<RotateSample>();
		Make("SampleInfo", 0, 0, 0).AddComponent<SampleInfo>();
	}
}

/*
 * Builds a playable game around the scenes under test. Boot registers the assets the game loads by
 * path (skin, weapons, music, GUI prefabs and three goals) and boots to the menu. It then gives
 * the GameMaster hand-built player and HUD prefabs and registers the loading screen and ten
 * Western scenes, whose builders run when they load. StartLevel loads a chosen level through the
 * loading screen. The static helpers make tagged parts, GUI buttons and reflected field fills, and
 * the properties find the live player, HUD, popup and music by tag.
 */
using UnityEngine;

// A booted game with the GameMaster's player and HUD prefabs, the assets, goals under Goals/, the "LoadingScreen"
// scene and the Western levels (scenes 3..12) with their "Player Start".
public abstract class LevelTest : GameTest
{
	/// <summary>
	/// Key of the main goal. The two side goals append _Goal1 and _Goal2 to it.
	/// </summary>
	protected const string MainKey = "Goal_Main_Western_level1";
	protected GameMaster Master;
	protected GameObject Boss;

	public override void Dispose()
	{
		base.Dispose();
		// Any error logged to the host during the test fails it, after the prefs file has been
		// removed.
		Xunit.Assert.Empty(Host.Errors);
	}

	protected static GameObject Part(string name, GameObject parent, string tag = "Untagged", bool active = true)
	{
		// Tag, parent and active state are set on whatever Host.Prefab returns. A null parent
		// leaves the object at the root.
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static GUITexture Gui(GameObject go, float x, float y, float w = 100, float h = 50)
	{
		GUITexture t = go.AddComponent<GUITexture>();
		// The default size is 100x50. Tap aims at the centre of this rect.
		t.pixelInset = new Rect(x, y, w, h);
		t.texture = new Texture2D(1, 1);
		return t;
	}

	protected static T Btn<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		GameObject go = Part(name, parent);
		Gui(go, x, y);
		return go.AddComponent<T>();
	}

	static readonly string[] Goals = { "Goal1Amount", "Goal1Total", "Goal2Amount", "Goal2Total" };

	// Gives each named field of the script a child of its own, or the child's component of the field's type.
	static void Fill(Component script, params string[] fields)
	{
		foreach (string name in fields) {
			// GetField(string) finds only public fields, so each name must be a public field of
			// the script.
			var field = script.GetType().GetField(name);
			GameObject go = Part(name, script.gameObject);
			if (field.FieldType == typeof(TextMesh)) go.AddComponent<Renderer>();
			// A GameObject field takes the child itself. Any other field type takes a new
			// component of that type added to the child.
			field.SetValue(script, field.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(field.FieldType));
		}
	}

	/// <summary>
	/// Registers the object as a resource at the path and returns it so calls can be chained.
	/// </summary>
	static GameObject Asset(string path, GameObject go) { Host.Resource(path, go); return go; }

	static T Goal<T>(string name, string tracked, int needed, int reward) where T : Goal
	{
		T goal = Asset("Goals/" + name, Part(name, null)).AddComponent<T>();
		goal.GoalRefName = name;
		goal.TrackedObjectsRefName = tracked;
		goal.AmountNeeded = needed;
		goal.RewardCoins = reward;
		// The banner in LevelFlowTests shows this message upper-cased.
		goal.CompletedMessage = name + " done";
		return goal;
	}

	protected GameMaster Boot(int seconds = 300)
	{
		GameObject skin = Asset("Prefabs/Skins/Cowboy", Part("Cowboy", null));
		skin.AddComponent<Animation>();
		Part("WeaponPOS", skin);
		Asset("Prefabs/Weapons/Melee/Fists", Part("Fists", null)).AddComponent<Fists>();
		Asset("Prefabs/Weapons/Projectile/SixShooter", Part("SixShooter", null)).AddComponent<SixShooter>();
		foreach (string clip in new[] { "Western_Intro", "Western_Loop", "GameOver" })
			Host.Resource("Audio/Music/" + clip, new AudioClip { name = clip, length = 100 });
		var progress = Asset("Prefabs/GUI/GoalProgressText", Part("GoalProgressText", null)).AddComponent<GoalProgressText>();
		Fill(progress, "topText", "bottomText");
		var title = Asset("Prefabs/GUI/TitleBarPopup", Part("TitleBarPopup", null, "Banner")).AddComponent<TitleBarPopup>();
		var bar = Asset("Prefabs/GUI/AchievementPopup", Part("AchievementPopup", null)).AddComponent<AchievementBarPopup>();
		Fill(title, "TextTopPath");
		Fill(bar, "TextTopPath", "TextBottomPath");
		foreach (GameObject t in new[] { title.TextTopPath, bar.TextTopPath, bar.TextBottomPath }) t.AddComponent<HUDElementText>();
		Btn<CancelNeedCoinsDiag>(Asset("Prefabs/GUI/NeedCoinsDiag", Part("NeedCoinsDiag", null)), "Cancel", 500, 400);
		Btn<CancelBuyCoinDiag>(Asset("Prefabs/GUI/BuyCoinDiag", Part("BuyCoinDiag", null)), "Cancel", 500, 400);

		Boss = Part("Boss", null);
		// The main goal needs one object tracked as Boss and the first side goal needs two
		// Barrels. The second needs two Collected, with a Powerup-tagged coin as its collectable.
		Goal<Goal_MainGameGoal>(MainKey, "Boss", 1, 100).BossObject = Boss;
		Goal<GoalDestroyObject>(MainKey + "_Goal1", "Barrel", 2, 50);
		Goal<GoalCollectableObject>(MainKey + "_Goal2", "Collected", 2, 25).CollectableObject = Part("Coin", null, "Powerup");

		// Assets are registered before boot so the game can load them. The Master fields and
		// scenes are set once it reaches the menu.
		Master = BootToMenu();
		Master.MainPlayerObject = PlayerPrefab();
		Master.ThePlayerHUD = HudPrefab();
		Master.GameTimeMax = seconds;
		Master.audio.clip = new AudioClip { name = "Warning" };
		Master.SetupPlanetGoals("Goals/", new[] { MainKey }, "Goals/", new[] { MainKey + "_Goal1", MainKey + "_Goal2" });
		Host.Scene("LoadingScreen", 2, BuildLoadingScreen);
		// Scene 2 is the loading screen, and scenes 3 to 12 are Western1 to Western10, all built
		// by BuildLevel.
		for (int scene = 3; scene <= 12; scene++) Host.Scene("Western" + (scene - 2), scene, BuildLevel);
		return Master;
	}

	// Leaves the briefing as "Let's go" does; runs until the goals have started.
	protected GameMaster StartLevel(int seconds = 300, int level = 0)
	{
		Boot(seconds);
		GameData.SetCurrentSelectedLevel(level);
		Application.LoadLevel("LoadingScreen");
		// Selected level n loads scene 3 + n. The extra 0.6 seconds lets the goals start.
		Xunit.Assert.True(Host.RunUntil(() => Application.loadedLevel == 3 + level, 2));
		Host.Run(0.6f);
		return Master;
	}

	static void BuildLoadingScreen()
	{
		var screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		screen.bgObject = new GameObject("BG");
		screen.bgObject.AddComponent<GUITexture>();
		screen.textureNameArray = new[] { "Western" };
		screen.loadingIcon = new GameObject("LoadingIcon");
	}

	protected virtual void BuildLevel()
	{
		// LevelFlowTests expects the player to appear at this (0, 10, 0) start.
		var start = new GameObject("PlayerStart") { tag = "Player Start" };
		start.transform.position = new Vector3(0, 10, 0);
		new GameObject("Planet") { tag = "Planet" }.AddComponent<FauxGravityAttractor>();
		var trigger = new GameObject("BossTrigger") { tag = "BossTrigger" };
		// The boss trigger sits 50 units below the player start.
		trigger.transform.position = new Vector3(0, -50, 0);
		trigger.AddComponent<BossTrigger>();
		var placement = new GameObject("Placement") { tag = "Object Placement Handler" };
		placement.AddComponent<ObjectPlacementHandler>();
		// Three placement spots are made as children of the handler.
		for (int i = 0; i < 3; i++)
			new GameObject("Spot" + i).AddComponent<ObjectPlacementPosition>().transform.parent = placement.transform;
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
	}

	static GameObject PlayerPrefab()
	{
		GameObject player = Part("MainPlayer", null, "Player");
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<MainPlayer>().ReviveEffect = Part("ReviveEffect", null);
		return player;
	}

	protected static GameObject HudPrefab()
	{
		GameObject root = Part("PlayerHUD", null, "HUD");
		var hud = root.AddComponent<PlayerHUD>();
		Fill(hud, "timer", "EnemyHealth", "LeftSticks", "RightSticks", "WeaponToggle", "TimeUpTitle", "DeathTitle");
		// Both game-over titles start hidden, and the tests check which one the game shows.
		hud.TimeUpTitle.SetActive(false);
		hud.DeathTitle.SetActive(false);
		hud.healthBar = Gui(Part("HealthBar", root), 0, 750, 200, 20);
		var enemy = hud.EnemyHealth.AddComponent<HUDEnemyHealth>();
		enemy.healthGUI = Gui(Part("EnemyHealthGUI", hud.EnemyHealth), 0, 700, 200, 20);
		enemy.healthBar = Gui(Part("EnemyHealthBar", hud.EnemyHealth), 0, 700, 100, 20);
		var controls = root.AddComponent<PlayerInputControls>();
		controls.JoyPadLeft = Gui(Part("JoyLeft", hud.LeftSticks), 100, 100, 50, 50);
		controls.JoyPadBGLeft = Gui(Part("JoyBGLeft", hud.LeftSticks), 75, 75);
		controls.JoyPadRight = Gui(Part("JoyRight", hud.RightSticks), 1100, 100, 50, 50);
		controls.JoyPadBGRight = Gui(Part("JoyBGRight", hud.RightSticks), 1075, 75);
		// The game-over popup starts inactive. Its buttons are its children, so they appear with
		// it.
		hud.GameOverPopupObj = Part("GameOverPopup", root, active: false);
		var popup = hud.GameOverPopupObj.AddComponent<GameOverPopup>();
		GameObject overlay = Part("LoadingOverlay", null);
		Gui(overlay, 0, 0, 1280, 800);
		var retry = Btn<RetryBtn>(hud.GameOverPopupObj, "Retry", 600, 100);
		var quit = Btn<QuitBtn2>(hud.GameOverPopupObj, "Quit", 200, 100);
		// Retry and both quit buttons share one loading overlay.
		retry.LoadingScreen = quit.LoadingScreen = overlay;
		popup.RetryBtn = retry.gameObject;
		popup.QuitBtn = quit.gameObject;
		popup.reviveBtn = Btn<ReviveBtn>(hud.GameOverPopupObj, "Revive", 400, 300).gameObject;
		popup.reviveBtnPopup = Part("RevivePopup", hud.GameOverPopupObj);
		popup.reviveBtnPopup.AddComponent<ReviveBtnPopup>();

		GameObject menu = Part("PauseMenu", root, "PauseMenu");
		var pause = menu.AddComponent<PauseMenu>();
		pause.Main = Gui(menu, 0, 0, 10, 10);
		Fill(pause, Goals);
		Btn<ResumeBtn>(menu, "Resume", 100, 500).PauseMenu = menu;
		Btn<QuitBtn>(menu, "PauseQuit", 300, 500).LoadingScreen = overlay;
		// The pause button sits on the HUD root, outside the pause menu it opens.
		Btn<PauseBtn>(root, "PauseBtn", 1100, 700).PauseMenu = menu;
		hud.EndScreen = EndScreenPrefab();
		return root;
	}

	static GameObject EndScreenPrefab()
	{
		GameObject root = Part("EndScreen", null);
		var end = root.AddComponent<EndScreenManager>();
		end.mainBG = Gui(root, 0, 0, 10, 10);
		Fill(end, "TopStar", "LeftStar", "RightStar", "CenterStar", "LeftCheck", "LeftCross", "RightCheck", "RightCross", "FadeOutObj", "CoinText");
		Fill(end, Goals);
		Btn<ContinueBtn>(root, "Continue", 900, 100).Manager = root;
		Btn<ReplayBtn>(root, "Replay", 700, 100).Manager = root;
		return root;
	}

	/// <summary>
	/// Music is the clip name of the object tagged Music.
	/// </summary>
	protected static string Music { get { return GameObject.FindWithTag("Music").audio.clip.name; } }
	protected static GameOverPopup Popup { get { return Hud.GameOverPopupObj.GetComponent<GameOverPopup>(); } }
	protected static bool Stopped { get { return GameData.GetIsGameStopped(); } }
	protected static int Pref(string key) { return PlayerPrefsZALNOLIA.getInt(key); }
	/// <summary>
	/// Damage goes through SendMessage("InflictDamage"), so any target with that method takes it.
	/// The player is the default target.
	/// </summary>
	protected static void Hit(float damage, Component target = null) { (target ?? Player).SendMessage("InflictDamage", new DamageInfo { DamageAmount = damage }); }
	protected static PlayerHUD Hud { get { return GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>(); } }
	protected static MainPlayer Player { get { return GameObject.FindWithTag("Player").GetComponent<MainPlayer>(); } }

	protected static void Blow(string trackName)
	{
		// Each call makes a new Explosive tracked under the given name at (500, 500, 500). It
		// destroys it with 200 damage and runs one frame so goal counts update.
		var barrel = new GameObject(trackName).AddComponent<Explosive>();
		barrel.transform.position = new Vector3(500, 500, 500);
		barrel.TrackRefName = trackName;
		Hit(200, barrel);
		Host.Frame();
	}
}

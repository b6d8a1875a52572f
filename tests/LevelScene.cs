using UnityEngine;

/// <summary>Stands in for the boss trigger's receiver (issue 8) to see the main goal's hand-off land.</summary>
public class BossTriggerProbe : MonoBehaviour
{
	public GameObject Boss;
	public void SetupTrigger(GameObject boss) { Boss = boss; }
}

/// <summary>
/// A booted game with the GameMaster's player and HUD prefabs, the level's assets, goals under Goals/,
/// the "LoadingScreen" scene and the first Western level (scene 3) with its "Player Start".
/// </summary>
public abstract class LevelTest : GameTest
{
	protected const string MainKey = "Goal_Main_Western_level1";
	protected GameMaster Master;
	protected GameObject Boss, Collectable;

	// GameTest's re-run of the static initializers leaves fields whose initializer is their default value as they were.
	protected LevelTest()
	{
		GameData.Reset();
		GameData.SetCurrentSelectedWorld(0);
		GameData.SetCurrentSelectedLevel(0);
	}

	protected static GameObject Part(string name, GameObject parent, string tag = "Untagged", bool active = true)
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static GUITexture Gui(GameObject go, float x, float y, float w = 100, float h = 50)
	{
		GUITexture t = go.AddComponent<GUITexture>();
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

	protected static GUIText Text(GameObject parent, string name) { return Part(name, parent).AddComponent<GUIText>(); }

	static GameObject Asset(string path, GameObject go) { Host.Resource(path, go); return go; }

	static T Goal<T>(string name, string tracked, int needed, int reward) where T : Goal
	{
		T goal = Asset("Goals/" + name, Part(name, null)).AddComponent<T>();
		goal.GoalRefName = name;
		goal.TrackedObjectsRefName = tracked;
		goal.AmountNeeded = needed;
		goal.RewardCoins = reward;
		goal.CompletedMessage = name + " done";
		return goal;
	}

	/// <summary>Registers the assets, boots to the menu and gives the GameMaster its level prefabs.</summary>
	protected GameMaster Boot(int seconds = 300)
	{
		GameObject skin = Asset("Prefabs/Skins/Cowboy", Part("Cowboy", null));
		skin.AddComponent<Animation>();
		Part("WeaponPOS", skin);
		Asset("Prefabs/Weapons/Melee/Fists", Part("Fists", null)).AddComponent<Fists>();
		Asset("Prefabs/Weapons/Projectile/SixShooter", Part("SixShooter", null)).AddComponent<SixShooter>();
		foreach (string clip in new[] { "Western_Intro", "Western_Loop", "GameOver" })
			Host.Resource("Audio/Music/" + clip, new AudioClip { name = clip, length = 100 });
		GameObject text = Asset("Prefabs/GUI/GoalProgressText", Part("GoalProgressText", null));
		var progress = text.AddComponent<GoalProgressText>();
		progress.topText = Part("Top", text).AddComponent<TextMesh>();
		progress.bottomText = Part("Bottom", text).AddComponent<TextMesh>();
		progress.topText.gameObject.AddComponent<Renderer>();
		progress.bottomText.gameObject.AddComponent<Renderer>();
		GameObject title = Asset("Prefabs/GUI/TitleBarPopup", Part("TitleBarPopup", null, "Banner"));
		title.AddComponent<TitleBarPopup>().TextTopPath = Part("Top", title);
		title.AddComponent<GUIText>();
		GameObject ach = Asset("Prefabs/GUI/AchievementPopup", Part("AchievementPopup", null));
		var bar = ach.AddComponent<AchievementBarPopup>();
		bar.TextTopPath = Part("Top", ach);
		bar.TextBottomPath = Part("Bottom", ach);
		foreach (GameObject t in new[] { title.transform.GetChild(0).gameObject, bar.TextTopPath, bar.TextBottomPath }) t.AddComponent<HUDElementText>();
		Btn<CancelNeedCoinsDiag>(Asset("Prefabs/GUI/NeedCoinsDiag", Part("NeedCoinsDiag", null)), "Cancel", 500, 400);
		Btn<CancelBuyCoinDiag>(Asset("Prefabs/GUI/BuyCoinDiag", Part("BuyCoinDiag", null)), "Cancel", 500, 400);

		Boss = Part("Boss", null);
		Goal<Goal_MainGameGoal>(MainKey, "Boss", 1, 100).BossObject = Boss;
		Goal<GoalDestroyObject>(MainKey + "_Goal1", "Barrel", 2, 50);
		Collectable = Part("Coin", null, "Powerup");
		Goal<GoalCollectableObject>(MainKey + "_Goal2", "Collected", 2, 25).CollectableObject = Collectable;

		Master = BootToMenu();
		Master.MainPlayerObject = PlayerPrefab();
		Master.ThePlayerHUD = HudPrefab();
		Master.GameTimeMax = seconds;
		Master.audio.clip = new AudioClip { name = "Warning" };
		Master.SetupPlanetGoals("Goals/", new[] { MainKey }, "Goals/", new[] { MainKey + "_Goal1", MainKey + "_Goal2" });
		Host.Scene("LoadingScreen", 2, BuildLoadingScreen);
		for (int scene = 3; scene <= 12; scene++) Host.Scene("Western" + (scene - 2), scene, BuildLevel);
		return Master;
	}

	/// <summary>Leaves the briefing as "Let's go" does and runs until the level's goals have started.</summary>
	protected GameMaster StartLevel(int seconds = 300, int level = 0)
	{
		Boot(seconds);
		GameData.SetCurrentSelectedLevel(level);
		Application.LoadLevel("LoadingScreen");
		Assert(Host.RunUntil(() => Application.loadedLevel == 3 + level, 2));
		Host.Run(0.6f);
		return Master;
	}

	static void Assert(bool ok) { Xunit.Assert.True(ok); }

	protected static void BuildLoadingScreen()
	{
		var screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		screen.bgObject = new GameObject("BG");
		screen.bgObject.AddComponent<GUITexture>();
		screen.textureNameArray = new[] { "Western" };
		screen.loadingIcon = new GameObject("LoadingIcon");
	}

	protected virtual void BuildLevel()
	{
		var start = new GameObject("PlayerStart") { tag = "Player Start" };
		start.transform.position = new Vector3(0, 10, 0);
		new GameObject("Planet") { tag = "Planet" }.AddComponent<FauxGravityAttractor>();
		new GameObject("BossTrigger") { tag = "BossTrigger" }.AddComponent<BossTriggerProbe>();
		var placement = new GameObject("Placement") { tag = "Object Placement Handler" };
		placement.AddComponent<ObjectPlacementHandler>();
		for (int i = 0; i < 3; i++) {
			var spot = new GameObject("Spot" + i);
			spot.transform.parent = placement.transform;
			spot.transform.position = new Vector3(i * 5, 10, 0);
			spot.AddComponent<ObjectPlacementPosition>();
		}
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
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
		hud.timer = Text(root, "Timer");
		hud.healthBar = Gui(Part("HealthBar", root), 0, 750, 200, 20);
		hud.EnemyHealth = Part("EnemyHealth", root);
		var enemy = hud.EnemyHealth.AddComponent<HUDEnemyHealth>();
		enemy.healthGUI = Gui(Part("EnemyHealthGUI", hud.EnemyHealth), 0, 700, 200, 20);
		enemy.healthBar = Gui(Part("EnemyHealthBar", hud.EnemyHealth), 0, 700, 100, 20);
		hud.LeftSticks = Part("LeftSticks", root);
		hud.RightSticks = Part("RightSticks", root);
		hud.WeaponToggle = Part("WeaponToggle", root);
		var controls = root.AddComponent<PlayerInputControls>();
		controls.JoyPadLeft = Gui(Part("JoyLeft", hud.LeftSticks), 100, 100, 50, 50);
		controls.JoyPadBGLeft = Gui(Part("JoyBGLeft", hud.LeftSticks), 75, 75);
		controls.JoyPadRight = Gui(Part("JoyRight", hud.RightSticks), 1100, 100, 50, 50);
		controls.JoyPadBGRight = Gui(Part("JoyBGRight", hud.RightSticks), 1075, 75);
		hud.TimeUpTitle = Part("TimeUp", root, active: false);
		hud.DeathTitle = Part("Death", root, active: false);
		hud.GameOverPopupObj = Part("GameOverPopup", root, active: false);
		var popup = hud.GameOverPopupObj.AddComponent<GameOverPopup>();
		GameObject overlay = Part("LoadingOverlay", null);
		Gui(overlay, 0, 0, 1280, 800);
		var retry = Btn<RetryBtn>(hud.GameOverPopupObj, "Retry", 600, 100);
		retry.LoadingScreen = overlay;
		popup.RetryBtn = retry.gameObject;
		var quit = Btn<QuitBtn2>(hud.GameOverPopupObj, "Quit", 200, 100);
		quit.LoadingScreen = overlay;
		popup.QuitBtn = quit.gameObject;
		popup.reviveBtn = Btn<ReviveBtn>(hud.GameOverPopupObj, "Revive", 400, 300).gameObject;
		popup.reviveBtnPopup = Part("RevivePopup", hud.GameOverPopupObj);
		popup.reviveBtnPopup.AddComponent<ReviveBtnPopup>();

		GameObject menu = Part("PauseMenu", root, "PauseMenu");
		var pause = menu.AddComponent<PauseMenu>();
		pause.Main = Gui(menu, 0, 0, 10, 10);
		pause.Goal1Amount = Text(menu, "G1A"); pause.Goal1Total = Text(menu, "G1T");
		pause.Goal2Amount = Text(menu, "G2A"); pause.Goal2Total = Text(menu, "G2T");
		Btn<ResumeBtn>(menu, "Resume", 100, 500).PauseMenu = menu;
		Btn<QuitBtn>(menu, "PauseQuit", 300, 500).LoadingScreen = overlay;
		Btn<PauseBtn>(root, "PauseBtn", 1100, 700).PauseMenu = menu;
		hud.EndScreen = EndScreenPrefab();
		return root;
	}

	static GameObject EndScreenPrefab()
	{
		GameObject root = Part("EndScreen", null);
		var end = root.AddComponent<EndScreenManager>();
		end.mainBG = Gui(root, 0, 0, 10, 10);
		end.TopStar = Part("TopStar", root); end.LeftStar = Part("LeftStar", root);
		end.RightStar = Part("RightStar", root); end.CenterStar = Part("CenterStar", root);
		end.LeftCheck = Part("LeftCheck", root); end.LeftCross = Part("LeftCross", root);
		end.RightCheck = Part("RightCheck", root); end.RightCross = Part("RightCross", root);
		end.Goal1Amount = Text(root, "G1A"); end.Goal1Total = Text(root, "G1T");
		end.Goal2Amount = Text(root, "G2A"); end.Goal2Total = Text(root, "G2T");
		end.CoinText = Text(root, "Coins");
		end.FadeOutObj = Part("Fade", root);
		Gui(end.FadeOutObj, 0, 0, 1, 1);
		Btn<ContinueBtn>(root, "Continue", 900, 100).Manager = root;
		Btn<ReplayBtn>(root, "Replay", 700, 100).Manager = root;
		return root;
	}

	protected static PlayerHUD Hud { get { return GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>(); } }
	protected static MainPlayer Player { get { return GameObject.FindWithTag("Player").GetComponent<MainPlayer>(); } }

	/// <summary>A barrel that blows up (and is tracked under its name) when shot.</summary>
	protected static void Blow(string trackName)
	{
		var barrel = new GameObject(trackName).AddComponent<Explosive>();
		barrel.transform.position = new Vector3(500, 500, 500);
		barrel.TrackRefName = trackName;
		barrel.gameObject.SendMessage("InflictDamage", new DamageInfo { DamageAmount = 200 });
		Host.Frame();
	}
}

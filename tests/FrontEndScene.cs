/*
 * Builds the main menu and its GUI page prefabs in code and registers them with Host under the
 * Resources paths the game loads, so menu scripts run without scene files. Register must run
 * before Host.LoadFirstScene; BootToMenu does both and waits until the first page has slid in.
 * Button builds most tappable elements: a 40-pixel GUITexture at a viewport point, either under a
 * prefab or live in the current scene when parent is null. Page lays out a grid of such buttons,
 * one per component type, and each page builder then fills in the fields its menu script reads.
 */
using System;
using UnityEngine;

/// <summary>The main menu scene and its Prefabs/GUI pages, built in code as the scene and prefabs hold them.</summary>
public static class FrontEndScene
{
	/// <summary>
	/// The clip's name must be "idle", because the menu test checks that the displayed model plays
	/// "idle".
	/// </summary>
	public static readonly AnimationClip Idle = new AnimationClip { name = "idle" };

	/// <summary>
	/// content false leaves out the "Android" resource; FrontEndTests uses this to reach the
	/// expansion-download path at start.
	/// </summary>
	public static void Register(bool content = true)
	{
		Host.Scene("Start", 0, Boot.BuildStartScene);
		Host.Scene("MainMenu", 1, BuildMenu);
		Host.Scene("LoadingScreen", 2, null);
		if (content) Host.Resource("Android", new UnityEngine.Object { name = "Android" });
		foreach (string skin in new[] { "Cowboy", "Miner", "Western" }) Host.Resource("Prefabs/Skins/" + skin, Model(skin));
		// The prefab name is the part after '/', e.g. "Melee/Axe" gives "Axe", so instances are
		// named "Axe(Clone)".
		foreach (string w in new[] { "Melee/Fists", "Melee/Axe", "Projectile/SixShooter" }) Host.Resource("Prefabs/Weapons/" + w, Host.Prefab(w.Substring(w.IndexOf('/') + 1)));
		Gui("Settings", Settings());
		Gui("Credits", Page("Credits", typeof(CreditsBackBtn)));
		Gui("VideoPage", VideoPage());
		Gui("WorldSelect", WorldSelect());
		Gui("LevelSelect", LevelSelect());
		// Registers World1 to World3 under LevelSelect, matching the names in LevelPagePath.
		for (int w = 0; w < 3; w++) Gui("LevelSelect/World" + (w + 1), LevelPage(w));
		Gui("StartLevel", StartLevel());
		Gui("CharacterSelect", CharacterSelect());
		Gui("Wood47Popup", Page("Wood47Popup", typeof(CloseWood47Popup)));
		// The popup's icons are three textures named "0", "1" and "2"; the costume test expects
		// the one named "1".
		GameObject prize = Page("PrizePopup", typeof(ClosePrizeUnlocked));
		var popup = prize.AddComponent<PrizePopup>();
		popup.iconPath = Button<GUITexture>(prize, "Icon", 0.5f, 0.8f);
		popup.iconArray = new Texture[] { Tex("0"), Tex("1"), Tex("2") };
		Gui("PrizePopup", prize);
	}

	/// <summary>Registers the scenes and runs the game from "Start" to the main menu with its first page slid in.</summary>
	public static MenuNavigator BootToMenu(bool content = true)
	{
		Register(content);
		Host.LoadFirstScene("Start");
		// Up to 30 simulated seconds for the boot, then 2 more for the first page to slide in.
		Xunit.Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		Host.Run(2);
		return Find<MenuNavigator>();
	}

	/// <summary>
	/// Every page prefab is stored under "Prefabs/GUI/", so the MenuNavigator fields hold these
	/// short names rather than objects.
	/// </summary>
	static void Gui(string path, GameObject prefab) { Host.Resource("Prefabs/GUI/" + path, prefab); }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	static void BuildMenu()
	{
		var go = new GameObject("MenuNavigator");
		go.tag = "MenuNavigator";
		var m = go.AddComponent<MenuNavigator>();
		m.WorldSelect = "WorldSelect"; m.LevelSelect = "LevelSelect"; m.StartLevel = "StartLevel";
		m.CharacterSelect = "CharacterSelect"; m.Settings = "Settings"; m.VideoPage = "VideoPage"; m.Credits = "Credits";
		m.wood47popup = "Wood47Popup"; m.prizePopup = "PrizePopup";
		// The fade and the top-level buttons are built live in the scene, not as prefabs.
		m.FadeOutObj = Button<GUITexture>(null, "FadeOut", 0.5f, 0.5f).gameObject;
		m.CharacterCamera = new GameObject("CharacterCamera");
		m.CharacterSelectBtn = Button<CharactorSelectStart>(null, "CharacterSelectBtn", 0.9f, 0.1f).gameObject;
		m.CharacterBackBtn = Button<CharactorSelectBack>(null, "CharacterBackBtn", 0.9f, 0.2f).gameObject;
		m.SettingsBtn = Button<SettingsBtn>(null, "SettingsBtn", 0.9f, 0.9f).gameObject;
		m.AchievementBtn = Button<GameCenterBtn>(null, "AchievementBtn", 0.8f, 0.9f).gameObject;
		m.BuyCoinsBtn = Button<BuyCoinsBtn>(null, "BuyCoinsBtn", 0.7f, 0.9f).gameObject;
		m.CharactorModelDisplay = new GameObject("ModelDisplay").AddComponent<CharacterSelectModelDisplay>();
		m.CharactorModelDisplay.idleAni = Idle;
	}

	/// <summary>A GUITexture 40 pixels square at a viewport point (raised by pixels), under a prefab, or live when parent is null.</summary>
	public static T Button<T>(GameObject parent, string name, float x, float y, float raise = 0) where T : Component
	{
		// With a parent the object is a prefab from Host.Prefab; without one it is a new object in
		// the loaded scene.
		GameObject go = parent == null ? new GameObject(name) : Host.Prefab(name);
		// An existing component is reused, so Button<GUITexture> returns the same texture instead
		// of adding a second one.
		var tex = go.GetComponent<GUITexture>() ?? go.AddComponent<GUITexture>();
		tex.texture = new Texture2D(40, 40);
		// The inset centers the 40-pixel square on the point, and raise lifts it; with raise 200
		// the square spans 180 to 220 in y.
		tex.pixelInset = new Rect(-20, -20 + raise, 40, 40);
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		// Parenting comes before localPosition, so x and y are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return c;
	}

	/// <summary>
	/// 1-by-1 textures whose names let tests read a button's state from texture.name.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = Host.Prefab(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Model(string name)
	{
		GameObject go = Host.Prefab(name);
		go.AddComponent<Animation>();
		Child(go, "WeaponPOS");
		Child(go, "WeaponPOS2");
		return go;
	}

	static GameObject Page(string name, params Type[] buttons)
	{
		GameObject root = Host.Prefab(name);
		for (int i = 0; i < buttons.Length; i++) {
			// Eight buttons fit in a row, 0.1 apart starting at x 0.1, and each further row is 0.2
			// lower. The ninth button (i 8) lands at (0.1, 0.6), and each button is named after
			// its type.
			GameObject b = Button<GUITexture>(root, buttons[i].Name, 0.1f + 0.1f * (i % 8), 0.8f - 0.2f * (i / 8)).gameObject;
			// The component is added after Button so that its GUITexture already exists.
			b.AddComponent(buttons[i]);
		}
		return root;
	}

	static GameObject Settings()
	{
		// Twelve buttons, so the last four wrap onto a second row.
		GameObject root = Page("Settings", typeof(AudioBtn), typeof(ResetBtn), typeof(CreditsBtn), typeof(SettingsBackBtn), typeof(WebsiteBtn),
			typeof(TwitterBtn), typeof(FacebookBtn), typeof(ReviewBtn), typeof(ReplayIntroBtn), typeof(HiddenVideoBtn), typeof(ShowVideoPage), typeof(HiddenDebugBtn));
		var audio = root.GetComponentsInChildren<AudioBtn>()[0];
		audio.AudioON = Tex("on");
		audio.AudioOFF = Tex("off");
		var debug = root.GetComponentsInChildren<HiddenDebugBtn>()[0];
		debug.gameObject.AddComponent<AudioSource>();
		// The Stats prefab is tagged "Stats", which the debug test uses to see whether it was
		// shown.
		debug.StatsObject = Host.Prefab("Stats");
		debug.StatsObject.tag = "Stats";
		debug.StatsObject.AddComponent<Stats>();
		return root;
	}

	static GameObject VideoPage()
	{
		GameObject root = Page("VideoPage", typeof(VideoButton), typeof(VideoButton));
		int i = 0;
		foreach (var v in root.GetComponentsInChildren<VideoButton>()) {
			v.videoLink = "video" + i + ".mp4";
			// i is raised before the multiply, so video 0 needs Western level 5 and video 1 needs
			// level 10.
			v.LevelUnlockRefID = "Goal_Main_Western_level" + (5 * ++i);
			v.lockIcon = Tex("lock");
			v.playIcon = Tex("play");
		}
		return root;
	}

	static GameObject WorldSelect()
	{
		GameObject root = Host.Prefab("WorldSelect");
		GameObject listObj = Child(root, "PlanetList");
		var list = listObj.AddComponent<PlanetSelectionList>();
		list.itemList = new SelectablePlanet[3];
		// World 0 is unlocked from the start, so its goal is only the text "null"; worlds 1 and 2
		// need the tenth level of the previous world.
		string[] goals = { "null", "Goal_Main_Western_level10", "Goal_Main_Miner_level10" };
		for (int i = 0; i < 3; i++) {
			GameObject p = Child(listObj, "Planet" + i);
			var planet = list.itemList[i] = p.AddComponent<SelectablePlanet>();
			planet.WorldID = "Planet" + i;
			planet.WorldName = GameData.Planets[i].WorldName;
			planet.banner = Child(p, "Banner");
			// Art and play button are lifted 200 pixels above the planet's point.
			planet.planet = Button<PlanetDrag>(p, "PlanetArt", 0.3f, 0, 200).gameObject;
			var start = Button<WorldSelectStart>(p, "PlayBtn", 0.6f, 0, 200);
			planet.playBtn = start.gameObject;
			start.WorldToLoad = i;
			start.ActivationGoal = goals[i];
			start.isUnlocked = i == 0;
		}
		list.upArrow = Button<PlanetSelectionListBtn>(root, "Up", 0.9f, 0.7f).gameObject;
		var down = Button<PlanetSelectionListBtn>(root, "Down", 0.9f, 0.5f);
		down.isUpBtn = false;
		list.downArrow = down.gameObject;
		// Both arrows point to the same list.
		list.upArrow.GetComponent<PlanetSelectionListBtn>().PlanetSelectionListObj = down.PlanetSelectionListObj = list;
		return root;
	}

	static GameObject LevelSelect()
	{
		GameObject root = Page("LevelSelect", typeof(LevelSelectBackBtn));
		root.AddComponent<LevelSelectNavigator>().LevelPagePath = new[] { "World1", "World2", "World3" };
		return root;
	}

	static GameObject LevelPage(int world)
	{
		GameObject root = Host.Prefab("World" + (world + 1));
		GameObject prize = Child(root, "PrizePath");
		prize.AddComponent<Prize>().lockIcon = Child(prize, "Lock");
		string name = GameData.Planets[world].WorldName;
		for (int i = 0; i < 3; i++) {
			var b = Button<LevelSelectionBtn>(root, "Level" + (i + 1), 0.2f + 0.2f * i, 0.5f);
			b.WorldToLoad = world;
			b.LevelToLoad = i;
			b.isActive = i == 0;
			// Button i (from 1) is unlocked by the goal of level i, i.e. the level just before it,
			// since buttons count from 0 and levels from 1.
			if (i > 0) b.ActivationGoal = "Goal_Main_" + name + "_level" + i;
			b.activeIcon = Tex("active");
			b.lockedIcon = Tex("locked");
			b.newIcon = Tex("new");
			b.TopStar = Child(b.gameObject, "TopStar");
			b.LeftStar = Child(b.gameObject, "LeftStar");
			b.RightStar = Child(b.gameObject, "RightStar");
			b.Diamond = Child(b.gameObject, "Diamond");
			b.PrizePath = prize;
			b.MainScreen = "main-screen/" + name + "/" + (i + 1);
			b.VOBasePath = "Audio/VOs/" + name + "/";
			b.VOPath = "VO " + (i + 1);
			// The hot spot is a separate 60-pixel-raised child, which a test taps instead of the
			// button itself.
			Button<LevelSelectionBtnHotSpot>(b.gameObject, "HotSpot", 0, 0, 60);
		}
		return root;
	}

	static GameObject StartLevel()
	{
		GameObject root = Page("StartLevel", typeof(StartLevelLetsGoBtn), typeof(StartLevelBackBtn));
		var screen = root.AddComponent<StartLevelScreen>();
		screen.MainObjectivesTexture = Button<GUITexture>(root, "Objectives", 0.5f, 0.5f);
		var go = root.GetComponentsInChildren<StartLevelLetsGoBtn>()[0];
		screen.StartBtn = go.gameObject;
		// Three star objects sit under the Let's Go button at y 0.1, 0.2 and 0.3.
		go.TopStar = Button<GUITexture>(go.gameObject, "TopStar", 0, 0.1f).gameObject;
		go.LeftStar = Button<GUITexture>(go.gameObject, "LeftStar", 0, 0.2f).gameObject;
		go.RightStar = Button<GUITexture>(go.gameObject, "RightStar", 0, 0.3f).gameObject;
		return root;
	}

	static GameObject CharacterSelect()
	{
		GameObject root = Host.Prefab("CharacterSelect");
		// One font is shared by the purchase text of all four equip buttons.
		var font = new Font { material = new Material() };
		// Row l of ids lists the items of list l: skins first, then melee weapons; the item type
		// is the list index cast to the enum.
		string[][] ids = { new[] { "Cowboy", "Miner" }, new[] { "Fists", "Axe" } };
		string[] lists = { "CharacterSelect", "MeleeWeaponsSelect" };
		for (int l = 0; l < 2; l++) {
			GameObject listObj = Child(root, lists[l]);
			// The lists sit at x 0.2 and 0.6, with their arrows 0.1 to the right.
			listObj.transform.localPosition = new Vector3(0.2f + 0.4f * l, 0, 0);
			var list = listObj.AddComponent<ItemSelectionList>();
			list.itemList = new SelectableItem[2];
			for (int i = 0; i < 2; i++) {
				var item = list.itemList[i] = Button<SelectableItem>(listObj, ids[l][i], 0, 0, 150);
				item.ItemType = (SelectableItem.itemType)l;
				item.itemID = ids[l][i];
				item.itemBasePath = l == 0 ? "Prefabs/Skins/" : "Prefabs/Weapons/Melee/";
				// Every item costs 500, which the character test reads from the button text.
				item.purchasePrice = 500;
				var equip = Button<EquipBtn>(item.gameObject, "EquipBtn", 0, 0, 300);
				equip.gameObject.AddComponent<HUDElementTexture>();
				equip.SelectableItemObj = item;
				equip.PurchaseFont = font;
				equip.SelectedTexture = Tex("selected");
				equip.EquipTexture = Tex("equip");
				equip.PurchaseTexture = Tex("purchase");
				item.equipBtn = equip;
			}
			list.upArrow = Button<ItemSelectionListBtn>(root, "Up", 0.3f + 0.4f * l, 0.8f).gameObject;
			var down = Button<ItemSelectionListBtn>(root, "Down", 0.3f + 0.4f * l, 0.2f);
			down.isUpBtn = false;
			list.downArrow = down.gameObject;
			list.upArrow.GetComponent<ItemSelectionListBtn>().ItemSelectionListObj = down.ItemSelectionListObj = list;
		}
		return root;
	}
}

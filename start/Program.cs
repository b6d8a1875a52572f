// The start program: it does the engine's part for the game. It registers what the first scene needs, builds that
// scene ("Start") in code as the scene holds it, and runs the frame loop until the game has gone on to "MainMenu".
using System;
using UnityEngine;

public static class Boot
{
	/// <summary>The scene numbers of the menus; the levels follow, as GameData.Planets numbers them.</summary>
	public static void RegisterScenes()
	{
		Host.Scene("Start", 0, BuildStartScene);
		Host.Scene("MainMenu", 1, null);
		Host.Scene("LoadingScreen", 2, null);
		// The game's content, which SetterUpper looks for before it starts the splash.
		Host.Resource("Android", new UnityEngine.Object { name = "Android" });
	}

	/// <summary>The first scene: the set-up object, whose splash brings the GameMaster with its managers.</summary>
	public static void BuildStartScene()
	{
		var setter = new GameObject("SetterUpper").AddComponent<SetterUpper>();
		setter.SplashObj = SplashPrefab();
	}

	public static GameObject SplashPrefab()
	{
		GameObject root = Host.Prefab("Splash");
		var splash = root.AddComponent<Splash>();
		splash.GameMasterObj = GameMasterPrefab();
		splash.FadeOutObj = GuiChild(root, "FadeOut");
		splash.loadingIcon = GuiChild(root, "LoadingIcon");
		splash.creditScreen = GuiChild(root, "Credits");
		splash.creditScreen.AddComponent<Credits>().TheSplash = root;
		splash.titleScreen = GuiChild(root, "Title");
		splash.titleScreen.AddComponent<Title>().TheSplash = root;
		return root;
	}

	public static GameObject GameMasterPrefab()
	{
		GameObject go = Host.Prefab("GameMaster");
		go.tag = "Game Master";
		go.AddComponent<AudioSource>();
		var master = go.AddComponent<GameMaster>();
		master.MusicManagerObj = Manager<MusicManager>("Music");
		master.VOManagerObj = Manager<VoiceOver>("VoiceOver");
		master.IAPHandlerObj = Manager<IAPHandler>("IAP");
		return go;
	}

	static GameObject Manager<T>(string tag) where T : Component
	{
		GameObject go = Host.Prefab(tag);
		go.tag = tag;
		go.AddComponent<AudioSource>();
		go.AddComponent<T>();
		return go;
	}

	/// <summary>A full-screen GUITexture child with a blank placeholder texture.</summary>
	static GameObject GuiChild(GameObject parent, string name)
	{
		GameObject go = Host.Prefab(name);
		go.transform.parent = parent.transform;
		go.transform.position = new Vector3(0.5f, 0.5f, 0);
		go.AddComponent<GUITexture>().texture = new Texture2D(1, 1);
		return go;
	}

	public static int Main()
	{
		Host.Reset();
		RegisterScenes();
		Host.LoadFirstScene("Start");
		bool reached = Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30);
		Console.WriteLine(reached ? "The game has gone on to MainMenu." : "The game did not reach MainMenu.");
		return reached ? 0 : 1;
	}
}

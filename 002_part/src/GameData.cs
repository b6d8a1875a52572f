using UnityEngine;

/// <summary>
/// The game's state and the player's saved progress: the worlds, the store's item IDs, the selected
/// world and level, coins and points, and the flags of the level being played.
/// </summary>
public static class GameData
{
	//KEYS (placeholders: put the real keys in before a release build)
	public static string AndroidKey = "YOUR_ANDROID_BILLING_KEY";
	public static string AndroidFlurryKey = "YOUR_ANDROID_FLURRY_KEY";
	
	/// <summary>
	/// The three worlds, in the order of their world index. WorldName builds the goal keys
	/// ("Goal_Main_Western_level1"), and level index n loads scene LevelSceneNumbers[n].
	/// Scene 0 is "Start" and the menus ("MainMenu", "LoadingScreen") come next, so the 30 levels
	/// take scenes 3 to 32.
	/// </summary>
	public static Planet[] Planets = new Planet[] {
		new Planet("Western", "Audio/Music/Western_Intro", "Audio/Music/Western_Loop", new int[] {3, 4, 5, 6, 7, 8, 9, 10, 11, 12}),
		new Planet("Miner", "Audio/Music/Miner_Intro", "Audio/Music/Miner_Loop", new int[] {13, 14, 15, 16, 17, 18, 19, 20, 21, 22}),
		new Planet("South", "Audio/Music/South_Intro", "Audio/Music/South_Loop", new int[] {23, 24, 25, 26, 27, 28, 29, 30, 31, 32})
	};
	
	/// <summary>
	/// The SelectableItem IDs the store holds, each saved as 1 under its own key once owned: the skins
	/// (the characters the weapons name as preferred owners) and the weapons (their classes). The
	/// world prizes (the skins MenuNavigator unlocks) are here so the cloud save keeps them too.
	/// The default items are not: SetDefaultPlayerStats gives them back.
	/// </summary>
	public static string[] PurchasableItemIDs = new string[] {
		"Western", "Miner", "Day Of The Dead", "Clown", "Tattooed Man", "Lizard Lady", "Knife Thrower", "Acrobat", "HunterOutfit",
		"Axe", "Barbell", "Cutlass", "FlameSword", "Machete", "Pickaxe", "Sword",
		"Blunderbuss", "FlameGun", "GatlingGun", "MachineGun", "Metal15", "PieThrower", "Shotgun", "Telekinesis", "ThrowingKnives", "Tommy", "Wood47"
	};
	
	private static string GameOverMusic = "Audio/Music/GameOver";
	
	/// <summary>
	/// First-launch values, written only when their key is not saved yet. The equipped items must
	/// also be owned (1 under their ID) or SelectableItem will not equip them.
	/// </summary>
	private static PlayerPrefObject[] DefaultStrings = new PlayerPrefObject[] {
		new PlayerPrefObject("EquippedSkin", "Cowboy"),
		new PlayerPrefObject("EquippedMelee", "Fists"),
		new PlayerPrefObject("EquippedProjectile", "SixShooter")
	};
	private static PlayerPrefObject[] DefaultInts = new PlayerPrefObject[] {
		new PlayerPrefObject("Cowboy", 1),
		new PlayerPrefObject("Fists", 1),
		new PlayerPrefObject("SixShooter", 1),
		new PlayerPrefObject("GameAudio", 1)
	};
	
	// Set from Screen.width by SetterUpper on launch.
	public static int ScreenWidth;
	
	//Selection
	private static int CurrentSelectedWorld = 0;
	private static int CurrentSelectedLevel = 0;
	
	//Progress
	private static int CurrentPlayerOverallCoins = 0;
	private static int CurrentPlayerOverallPoints = 0;
	
	//Flags
	private static bool isGameStopped = false;
	private static bool isGameOver = false;
	private static bool godMode = false;
	private static bool playerDamagedOnce = false;
	
	#region Saved Progress
	
	public static void SetDefaultPlayerStats()
	{
		foreach(PlayerPrefObject pref in DefaultStrings)
			if(!PlayerPrefsZALNOLIA.checkHas(pref.key)) PlayerPrefsZALNOLIA.setString(pref.key, pref.valString);
		
		foreach(PlayerPrefObject pref in DefaultInts)
			if(!PlayerPrefsZALNOLIA.checkHas(pref.key)) PlayerPrefsZALNOLIA.setInt(pref.key, pref.valInt);
	}
	
	/// <summary>
	/// Reads coins and points from the keys the cloud save reads and writes.
	/// </summary>
	public static void LoadPlayerProgress()
	{
		CurrentPlayerOverallCoins = PlayerPrefsZALNOLIA.getInt("PlayerCoins");
		CurrentPlayerOverallPoints = PlayerPrefsZALNOLIA.getInt("PlayerPoints");
	}
	
	public static void SavePlayerProgress()
	{
		PlayerPrefsZALNOLIA.setInt("PlayerCoins", CurrentPlayerOverallCoins);
		PlayerPrefsZALNOLIA.setInt("PlayerPoints", CurrentPlayerOverallPoints);
		PlayerPrefsZALNOLIA.save();
	}
	
	/// <summary>
	/// 1 turns the game's audio on and 0 turns it off; the GameMaster applies the saved value each
	/// second.
	/// </summary>
	public static void SetAudio(int on)
	{
		PlayerPrefsZALNOLIA.setInt("GameAudio", on);
	}
	
	#endregion Saved Progress
	
	#region Coins and Points
	
	public static int GetCurrentPlayerOverallCoins()
	{
		return CurrentPlayerOverallCoins;
	}
	
	public static void SetCurrentPlayerOverallCoins(int coins)
	{
		CurrentPlayerOverallCoins = coins;
	}
	
	public static int GetCurrentPlayerOverallPoints()
	{
		return CurrentPlayerOverallPoints;
	}
	
	public static void SetCurrentPlayerOverallPoints(int points)
	{
		CurrentPlayerOverallPoints = points;
	}
	
	// Bought coins and spent coins are saved at once, as their callers save nothing after.
	public static void AddCoins(int amount)
	{
		CurrentPlayerOverallCoins += amount;
		SavePlayerProgress();
	}
	
	public static void RemoveCoins(int amount)
	{
		CurrentPlayerOverallCoins -= amount;
		SavePlayerProgress();
	}
	
	#endregion Coins and Points
	
	#region Selection
	
	public static int GetCurrentSelectedWorld()
	{
		return CurrentSelectedWorld;
	}
	
	public static void SetCurrentSelectedWorld(int world)
	{
		CurrentSelectedWorld = world;
	}
	
	/// <summary>
	/// Zero-based: level 0 is the world's first level ("_level1" in the goal keys).
	/// </summary>
	public static int GetCurrentSelectedLevel()
	{
		return CurrentSelectedLevel;
	}
	
	public static void SetCurrentSelectedLevel(int level)
	{
		CurrentSelectedLevel = level;
	}
	
	#endregion Selection
	
	#region Game Flags
	
	public static bool GetIsGameStopped()
	{
		return isGameStopped;
	}
	
	public static void SetIsGameStopped(bool value)
	{
		isGameStopped = value;
	}
	
	public static bool GetIsGameOver()
	{
		return isGameOver;
	}
	
	public static void SetIsGameOver(bool value)
	{
		isGameOver = value;
	}
	
	// Kept for the session only; the level flags' Reset leaves it alone.
	public static bool GetGodMode()
	{
		return godMode;
	}
	
	public static void SetGodMode(bool value)
	{
		godMode = value;
	}
	
	public static bool GetPlayerDamagedOnce()
	{
		return playerDamagedOnce;
	}
	
	public static void SetPlayerDamagedOnce(bool value)
	{
		playerDamagedOnce = value;
	}
	
	/// <summary>
	/// Clears the flags of the level just played, ready for the next one.
	/// </summary>
	public static void Reset()
	{
		isGameStopped = false;
		isGameOver = false;
		playerDamagedOnce = false;
	}
	
	#endregion Game Flags
	
	#region Settings
	
	public static string GetGameOverMusic()
	{
		return GameOverMusic;
	}
	
	// Touch sticks on the device, keyboard and mouse in the editor.
	public static bool GetUseTouchControls()
	{
		return !Application.isEditor;
	}
	
	public static bool getInternetReachability()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	
	#endregion Settings
}

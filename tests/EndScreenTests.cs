/*
 * Plays levels to their end screen through LevelTest helpers and checks what a win records. This
 * covers goal flags under MainKey, coins and points, achievement flags, the star, check and cross
 * icons, and where Continue and Replay lead. Win starts a level, blows up the named objects and
 * then "Boss", and returns the EndScreenManager found one frame later.
 */
using UnityEngine;
using Xunit;

public class EndScreenTests : LevelTest
{
	/// <summary>
	/// A name repeated in tracked is blown up once per entry. "Boss" goes last, and the single
	/// Frame lets the end screen appear before it is looked up.
	/// </summary>
	EndScreenManager Win(int level, params string[] tracked)
	{
		StartLevel(300, level);
		foreach (string name in tracked) Blow(name);
		Blow("Boss");
		Host.Frame();
		return Object.FindObjectOfType<EndScreenManager>();
	}

	/// <summary>
	/// Reads the PlayerPrefs flag stored for achievement number id.
	/// </summary>
	static int Achievement(int id) { return Pref("YOUR_ANDROID_ACHIEVEMENT_ID_" + id); }

	[Fact]
	public void AllGoalsWinAwardsEverything()
	{
		PlayerPrefs.SetInt("PlayerCoins", 1000);
		EndScreenManager end = Win(0, "Barrel", "Barrel", "Collected", "Collected", "Carney", "Carney", "Native");

		Assert.True(Stopped);
		foreach (string key in new[] { MainKey, MainKey + "_Goal1", MainKey + "_Goal2", MainKey + "_AllComplete" })
			Assert.Equal(1, Pref(key));
		// 1000 starting coins plus 175 and 65 earned. Points get only the 240 earned, and CoinText
		// reaches "1,240" after 3.1 seconds.
		Assert.Equal(1000 + 175 + 65, Pref("PlayerCoins"));
		Assert.Equal(175 + 65, Pref("PlayerPoints"));
		Assert.Equal(1, Achievement(10));
		Assert.Equal(1, Achievement(28));
		Assert.Equal(0, Achievement(5) + Achievement(6) + Achievement(29));
		Assert.True(end.TopStar.activeSelf && end.LeftStar.activeSelf && end.RightStar.activeSelf && end.CenterStar.activeSelf);
		Assert.True(end.LeftCheck.activeSelf && end.RightCheck.activeSelf);
		Assert.False(end.LeftCross.activeSelf || end.RightCross.activeSelf);
		Assert.Equal("02", end.Goal1Amount.text);
		Host.Run(3.1f);
		Assert.Equal("1,240", end.CoinText.text);
		Assert.Equal(0, Pref("LastLevelCompleted"));
	}

	[Fact]
	public void BossLevelAchievementsAndContinue()
	{
		// Level index 2 meets goal 1 but not goal 2, so it gets the right cross and no center star
		// or AllComplete flag.
		EndScreenManager end = Win(2, "Barrel", "Barrel", "Spawner");

		Assert.Equal(1, Pref(MainKey + "_Goal1"));
		Assert.Equal(0, Pref(MainKey + "_Goal2"));
		Assert.Equal(0, Pref(MainKey + "_AllComplete"));
		Assert.Equal(1, Achievement(5));
		Assert.Equal(1, Achievement(6));
		Assert.Equal(1, Achievement(29));
		Assert.True(end.RightCross.activeSelf);
		Assert.False(end.RightCheck.activeSelf || end.CenterStar.activeSelf);

		Tap(end.GetComponentInChildren<ContinueBtn>());
		// Continue from index 2 plays the opening cinematic, clears "ReturnToMenu" and records 2
		// as the last level completed.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 2));
		Assert.Contains("Western-beginningCinematic.mp4", Handheld.PlayedMovies);
		Assert.Equal(0, Pref("ReturnToMenu"));
		Assert.Equal(2, Pref("LastLevelCompleted"));
	}

	[Fact]
	public void TheBossKillWinsUnderItsDeathCameraAndTheGameStaysOverAfterIt()
	{
		StartLevel();
		ClownBoss prefab = BossScene.Clown();
		prefab.ReferenceName = "Boss";
		ClownBoss boss = BossScene.Spawn(prefab);
		Host.Run(6);
		// 50 damage to each target kills the boss. The 8 seconds after the end screen shows check
		// that the death camera is off and the timer stays frozen.
		foreach (GameObject t in boss.TargetsArray) BossScene.Hit(t, 50);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<EndScreenManager>() != null, 5));
		int shown = BossScene.Timer();
		Host.Run(8);
		Assert.False(boss.BossCameraObject.camera.enabled);
		Assert.True(Stopped);
		Assert.Equal(shown, BossScene.Timer());
	}

	[Fact]
	public void ContinueAfterLevel10MovesWorld()
	{
		// Index 9 is the tenth level; continuing from it plays the ending cinematic and selects
		// world 1.
		Tap(Win(9).GetComponentInChildren<ContinueBtn>());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 2));
		Assert.Contains("Western-endCinematic.mp4", Handheld.PlayedMovies);
		Assert.Equal(1, GameData.GetCurrentSelectedWorld());
	}

	[Fact]
	public void ReplayRestartsTheLevel()
	{
		Tap(Win(0).GetComponentInChildren<ReplayBtn>());
		// Scene index 3 is still loaded a second later, with the game running and a
		// "Player"-tagged object present.
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(1);
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(Stopped);
		Assert.True(GameObject.FindWithTag("Player"));
	}
}

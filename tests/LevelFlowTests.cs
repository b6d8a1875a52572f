/*
 * Drives whole-level flows through a booted game: the loading screen, goal counting with the
 * banner and end screen, the countdown timer and its warnings, death and time-up game-overs, and
 * revives bought with coins. It also covers retry, pause and quit, and the sliding coin dialogs.
 * Each test starts a level through LevelTest and steps the host engine frame by frame or for a
 * stretch of time. It then checks scene state, HUD text, prefs and logged events. Die and Shows
 * are helpers shared by several tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelFlowTests : LevelTest
{
	[Fact]
	public void LoadingScreenLoadsAndStartsTheLevel()
	{
		Boot(75);
		Application.LoadLevel("LoadingScreen");
		Host.Frame();
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Host.Frame();
		// Selected level 0 maps to scene index 3, the first Western level, one frame after the
		// loading screen loads.
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(GameObject.FindWithTag("HUD"));
		MainPlayer player = Player;
		Assert.Equal(new Vector3(0, 10, 0), player.transform.position);
		Host.Frame();
		Assert.Equal("Cowboy(Clone)", player.MainModel.name);
		Assert.Equal("Fists(Clone)", player.transform.GetComponentInChildren<Fists>().name);
		Assert.Equal("SixShooter", player.GunWeapon.name);
		Assert.Equal("Western_Intro", Music);
		Assert.DoesNotContain(FlurryAndroid.LoggedEvents, e => e.Contains("Level 1 Start"));
		Host.Run(1.1f);
		// A 75-second level first reads 01:15. After just over a second it reads 01:14, and only
		// by then is the start event logged.
		Assert.Equal("01:14", Hud.timer.text);
		Assert.Contains(FlurryAndroid.LoggedEvents, e => e.Contains("World 1 Level 1 Start"));
	}

	[Fact]
	public void LoadingScreenReturnsToTheMenuWhenAsked()
	{
		Boot();
		PlayerPrefsZALNOLIA.setInt("ReturnToMenu", 1);
		Application.LoadLevel("LoadingScreen");
		Host.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The return-to-menu flag is used up: it is back to 0 once the menu has loaded.
		Assert.Equal(0, Pref("ReturnToMenu"));
	}

	[Fact]
	public void GoalsCountShowProgressBannerAndWin()
	{
		StartLevel();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Powerup").Length);

		Blow("Barrel");
		GoalProgressText progress = Object.FindObjectOfType<GoalProgressText>();
		Assert.Equal("1", progress.topText.text);
		// One barrel is destroyed of the two that the first side goal needs.
		Assert.Equal("2", progress.bottomText.text);
		Assert.Null(Object.FindObjectOfType<TitleBarPopup>());
		Blow("Barrel");
		Blow("Barrel");
		Assert.Single(GameObject.FindGameObjectsWithTag("Banner"));
		// The third barrel adds no second banner. The banner text is that goal's CompletedMessage,
		// MainKey + "_Goal1 done", upper-cased.
		Assert.Equal((MainKey + "_GOAL1 DONE").ToUpper(), Object.FindObjectOfType<TitleBarPopup>().TextTopPath.guiText.text);
		Assert.False(Stopped);

		Blow("Boss");
		// Destroying the object tracked as "Boss" meets the main goal and stops the game. The end
		// screen appears on the next frame.
		Assert.True(Stopped);
		Host.Frame();
		Assert.True(Object.FindObjectOfType<EndScreenManager>());
	}

	/// <summary>
	/// Waits up to 1.5 seconds of game time for the timer to read the given text.
	/// </summary>
	bool Shows(string time) { return Host.RunUntil(() => Hud.timer.text == time, 1.5f); }

	[Fact]
	public void TimerWarnsAndEndsInOneTimeUpGameOver()
	{
		StartLevel(32);
		var tutorial = new GameObject("Tutorial") { tag = "Tutorial" };
		PlayerHUD hud = Hud;
		Assert.True(Shows("00:31"));
		Assert.Equal(Color.white, hud.timer.material.color);
		Assert.True(Shows("00:30"));
		// The timer turns red at 30 seconds left.
		Assert.Equal(Color.red, hud.timer.material.color);
		Master.AddTime(20);
		// Adding 20 seconds at 00:30 gives 00:50, which ticks down to 00:49. The timer also turns
		// white again.
		Assert.True(Shows("00:49"));
		Assert.Equal(Color.white, hud.timer.material.color);
		Assert.True(Host.RunUntil(() => hud.timer.text == "00:11", 40));
		Assert.False(Master.audio.isPlaying);
		Assert.True(Shows("00:10"));
		// The warning sound is expected to start at 00:10 and not before.
		Assert.True(Master.audio.isPlaying);

		Assert.True(Host.RunUntil(() => Stopped, 11));
		Assert.Equal("00:00", hud.timer.text);
		// Running out of time stops the game and shows the time-up title and the game-over popup.
		// It also switches the music and hides the object tagged Tutorial.
		Assert.True(hud.TimeUpTitle.activeSelf && hud.GameOverPopupObj.activeSelf);
		Assert.Equal("GameOver", Music);
		Assert.False(tutorial.activeSelf);
		Host.Run(2.5f);
		Assert.Equal("00:00", hud.timer.text);
		Assert.Equal(new Vector3(0, 0, 3), Popup.RetryBtn.transform.position);
		Master.ShowDeathGameOver();
		// A death game-over asked for after time-up must not show the death title, so only one
		// game-over shows. DeathGivesOneDeathGameOver checks the reverse order.
		Assert.False(hud.DeathTitle.activeSelf);
	}

	[Fact]
	public void DeathGivesOneDeathGameOver()
	{
		StartLevel();
		PlayerHUD hud = Hud;
		Hit(500);
		Host.Frame();
		Assert.True(Stopped);
		Assert.True(hud.DeathTitle.activeSelf && hud.GameOverPopupObj.activeSelf);
		Assert.Equal("GameOver", Music);
		Master.ShowTimeUpGameOver();
		Assert.False(hud.TimeUpTitle.activeSelf);
	}

	/// <summary>
	/// Sets the coins and revives used, then kills the player with more damage than full health. It
	/// waits for the game-over popup and returns its revive button.
	/// </summary>
	ReviveBtn Die(int coins, int revivesUsed)
	{
		GameData.SetCurrentPlayerOverallCoins(coins);
		PlayerPrefsZALNOLIA.setInt("RevivesUsed", revivesUsed);
		Hit(500);
		Host.Run(2.2f);
		return Popup.reviveBtn.GetComponent<ReviveBtn>();
	}

	[Fact]
	public void ReviveTakesItsPriceAndAddsAMinute()
	{
		StartLevel(100);
		PlayerHUD hud = Hud;
		ReviveBtn revive = Die(1000, 0);
		revive.texture200 = new Texture2D(1, 1);
		Host.Run(0.6f);
		Assert.Equal(revive.texture200, revive.guiTexture.texture);
		Tap(revive);

		// With no revives used, the price is 200, matching texture200: 1000 - 200 = 800.
		Assert.Equal(800, GameData.GetCurrentPlayerOverallCoins());
		Assert.False(hud.GameOverPopupObj.activeSelf || hud.DeathTitle.activeSelf || Stopped);
		Assert.False(Player.isDead);
		Assert.Equal(100, Player.CurHealth);
		Assert.Equal("Western_Intro", Music);
		Assert.Equal(1, Pref("RevivesUsed"));
		// The revive is expected to restore full health and the level music and to add time, so
		// the timer soon reads 02:39.
		Assert.True(Shows("02:39"));
	}

	[Fact]
	public void ReviveWithTooFewCoinsOffersCoins()
	{
		StartLevel();
		ReviveBtn revive = Die(100, 5);
		Assert.False(Popup.reviveBtnPopup.activeSelf);
		Tap(revive);

		Assert.True(NativeDialogs.Instance.IsMessageBoxOpen);
		// With 5 revives used and 100 coins, the dialog asks for 100 more coins. Nothing is
		// charged and no revive is counted.
		Assert.Contains("100 more coins", NativeDialogs.Instance.MessageBoxMessage);
		Assert.Equal(100, GameData.GetCurrentPlayerOverallCoins());
		Assert.True(Stopped);
		Assert.Equal(5, Pref("RevivesUsed"));
	}

	[Fact]
	public void RetryReloadsTheLevelWithGoalsOnce()
	{
		StartLevel();
		Blow("Barrel");
		Die(0, 0);
		Tap(Popup.RetryBtn.GetComponent<RetryBtn>());
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.6f);
		Assert.False(Stopped);
		Assert.Single(GoalTracker.GetCurActiveMainGoals());
		Assert.Equal(2, GoalTracker.GetCurActiveSideGoals().Length);
		// After retry the goals are set up once, not added to the first run's goals. Side goal
		// counts restart at 0.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.GetComponent<Goal>()));
		Assert.Equal(0, GoalTracker.GetCurActiveSideGoals()[0].AmountCollected);
		Assert.Single(GameObject.FindGameObjectsWithTag("HUD"));
	}

	[Fact]
	public void PauseResumeAndQuit()
	{
		StartLevel();
		PauseBtn pause = Hud.GetComponentInChildren<PauseBtn>();
		GameObject menu = pause.PauseMenu;
		Tap(pause);
		// A pause tap in the first moments of the level is ignored. After 2.5 more seconds, the
		// same tap opens the menu and sets timeScale to 0.
		Assert.False(menu.activeSelf);
		Host.Run(2.5f);
		Blow("Barrel");
		Tap(pause);
		Assert.True(menu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Goal counts in the pause menu have two digits: one barrel shows "01" of "02".
		Assert.Equal("01", menu.GetComponent<PauseMenu>().Goal1Amount.text);
		Assert.Equal("02", menu.GetComponent<PauseMenu>().Goal2Total.text);
		Tap(menu.GetComponentInChildren<ResumeBtn>());
		Assert.False(menu.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Tap(pause);
		Tap(menu.GetComponentInChildren<QuitBtn>());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(menu.activeSelf);
		// Quitting from the pause menu loads the menu scene, hides the pause menu and restores
		// timeScale to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverRefusesPauseAndQuits()
	{
		StartLevel();
		Host.Run(3);
		Die(0, 0);
		GameObject quit = Popup.QuitBtn;
		PauseBtn pause = Hud.GetComponentInChildren<PauseBtn>();
		Tap(pause);
		Assert.False(pause.PauseMenu.activeSelf);
		Tap(quit.GetComponent<QuitBtn2>());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Stopped);
		// Quitting from game over leaves the game unstopped and clears the active goals.
		Assert.Null(GoalTracker.GetCurActiveMainGoals());
	}

	[Fact]
	public void GameOverBtnOnlyActsWhileShown()
	{
		StartLevel();
		var btn = new GameObject("GameOverBtn").AddComponent<GameOverBtn>();
		Gui(btn.gameObject, 900, 500).enabled = false;
		Tap(btn);
		// With its texture disabled, the button ignores the tap and the level stays loaded.
		Assert.Equal(3, Application.loadedLevel);
		btn.guiTexture.enabled = true;
		Tap(btn);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CoinDialogsSlideOneAtATime()
	{
		StartLevel();
		Die(0, 0);
		GameObject retry = Popup.RetryBtn;
		var buy = new GameObject("BuyCoins").AddComponent<BuyCoinsBtn>();
		Gui(buy.gameObject, 900, 500);
		Master.ShowNeedCoinsDiag();
		GameObject need = GameObject.Find("NeedCoinsDiag(Clone)");
		Assert.Equal(-1, need.transform.position.x, 3);
		Tap(buy);
		// The first tap on buy opens no buy dialog while the need-coins dialog is sliding in from
		// x = -1.
		Assert.Null(GameObject.Find("BuyCoinDiag(Clone)"));
		Host.Run(1.1f);
		Assert.Equal(0, need.transform.position.x, 3);
		// Once the need-coins dialog reaches x = 0, the retry button has moved aside to x = 1.
		Assert.Equal(new Vector3(1, 0, 3), retry.transform.position);

		Tap(buy);
		GameObject diag = GameObject.Find("BuyCoinDiag(Clone)");
		Host.Run(1.1f);
		Assert.False(need);
		Assert.Equal(0, diag.transform.position.x, 3);
		Tap(diag.GetComponentInChildren<CancelBuyCoinDiag>());
		Host.Run(1.1f);
		Assert.False(diag);
		// Cancelling removes the buy dialog and slides the retry button back to x = 0.
		Assert.Equal(new Vector3(0, 0, 3), retry.transform.position);
	}
}

using UnityEngine;
using Xunit;

public class LevelFlowTests : LevelTest
{
	[Fact]
	public void LetsGoLoadsTheSelectedLevelThroughTheLoadingScreenAndStartsIt()
	{
		Boot(75);
		Application.LoadLevel("LoadingScreen");
		Host.Frame();
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(GameObject.FindWithTag("HUD"));
		MainPlayer player = Player;
		Assert.Equal(new Vector3(0, 10, 0), player.transform.position);
		Host.Frame();
		Assert.Equal("Cowboy(Clone)", player.MainModel.name);
		Assert.Equal("Fists(Clone)", player.transform.GetComponentInChildren<Fists>().name);
		Assert.Equal("SixShooter", player.GunWeapon.name);
		Assert.Equal("Western_Intro", GameObject.FindWithTag("Music").audio.clip.name);
		Assert.DoesNotContain(FlurryAndroid.LoggedEvents, e => e.Contains("Level 1 Start"));
		Host.Run(1.1f);
		Assert.Equal("01:14", Hud.timer.text);
		Assert.Contains(FlurryAndroid.LoggedEvents, e => e.Contains("World 1 Level 1 Start"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheLoadingScreenGoesBackToTheMenuWhenAskedAndClearsTheAsk()
	{
		Boot();
		PlayerPrefsZALNOLIA.setInt("ReturnToMenu", 1);
		Application.LoadLevel("LoadingScreen");
		Host.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefsZALNOLIA.getInt("ReturnToMenu"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GoalsCountWhatIsTrackedShowProgressAndBannersAndTheMainGoalWins()
	{
		StartLevel();
		Assert.Equal(Boss, GameObject.FindWithTag("BossTrigger").GetComponent<BossTriggerProbe>().Boss);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Powerup").Length);

		Blow("Barrel");
		GoalProgressText progress = Object.FindObjectOfType<GoalProgressText>();
		Assert.Equal("1", progress.topText.text);
		Assert.Equal("2", progress.bottomText.text);
		Assert.Null(Object.FindObjectOfType<TitleBarPopup>());
		Blow("Barrel");
		Blow("Barrel");
		Assert.Single(GameObject.FindGameObjectsWithTag("Banner"));
		Assert.Equal((MainKey + "_GOAL1 DONE").ToUpper(), Object.FindObjectOfType<TitleBarPopup>().TextTopPath.guiText.text);
		Assert.False(GameData.GetIsGameStopped());

		Blow("Boss");
		Assert.True(GameData.GetIsGameStopped());
		Host.Frame();
		Assert.True(Object.FindObjectOfType<EndScreenManager>());
		Assert.Empty(Host.Errors);
	}

	bool Shows(string time) { return Host.RunUntil(() => Hud.timer.text == time, 1.5f); }

	[Fact]
	public void TheTimerCountsDownTurnsRedWarnsAndEndsInATimeUpGameOverOnce()
	{
		StartLevel(32);
		var tutorial = new GameObject("Tutorial") { tag = "Tutorial" };
		PlayerHUD hud = Hud;
		Assert.True(Shows("00:31"));
		Assert.Equal(Color.white, hud.timer.material.color);
		Assert.True(Shows("00:30"));
		Assert.Equal(Color.red, hud.timer.material.color);
		Master.AddTime(20);
		Assert.True(Shows("00:49"));
		Assert.Equal(Color.white, hud.timer.material.color);
		Assert.True(Host.RunUntil(() => hud.timer.text == "00:11", 40));
		Assert.False(Master.audio.isPlaying);
		Assert.True(Shows("00:10"));
		Assert.True(Master.audio.isPlaying);

		Assert.True(Host.RunUntil(() => GameData.GetIsGameStopped(), 11));
		Assert.Equal("00:00", hud.timer.text);
		Assert.True(hud.TimeUpTitle.activeSelf && hud.GameOverPopupObj.activeSelf);
		Assert.Equal("GameOver", GameObject.FindWithTag("Music").audio.clip.name);
		Assert.False(tutorial.activeSelf);
		Host.Run(2.5f);
		Assert.Equal("00:00", hud.timer.text);
		Assert.Equal(new Vector3(0, 0, 3), hud.GameOverPopupObj.GetComponent<GameOverPopup>().RetryBtn.transform.position);
		Master.ShowDeathGameOver();
		Assert.False(hud.DeathTitle.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThePlayersDeathGivesTheDeathGameOverOnce()
	{
		StartLevel();
		PlayerHUD hud = Hud;
		Player.gameObject.SendMessage("InflictDamage", new DamageInfo { DamageAmount = 500 });
		Host.Frame();
		Assert.True(GameData.GetIsGameStopped());
		Assert.True(hud.DeathTitle.activeSelf && hud.GameOverPopupObj.activeSelf);
		Assert.Equal("GameOver", GameObject.FindWithTag("Music").audio.clip.name);
		Master.ShowTimeUpGameOver();
		Assert.False(hud.TimeUpTitle.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

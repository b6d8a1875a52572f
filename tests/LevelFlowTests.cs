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
		Assert.Equal(Boss, GameObject.FindWithTag("BossTrigger").GetComponent<BossTriggerProbe>().Boss);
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
}

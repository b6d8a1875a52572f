/*
 * Boots through BootToMenu and checks what the start scene leaves behind: a GameMaster, the Music,
 * VoiceOver and IAP objects, the default saved skin and level, a signed-in PlayGameServices and
 * the Flurry session key. The second test seeds PlayerPrefs before booting to show that existing
 * values win over the defaults.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootGoesFromTheStartSceneToTheMainMenuWithTheGameSetUp()
	{
		GameMaster master = BootToMenu();

		Assert.True(master);
		Assert.True(GameObject.FindWithTag("Music") && GameObject.FindWithTag("VoiceOver") && GameObject.FindWithTag("IAP"));
		Assert.Equal("Cowboy", PlayerPrefsZALNOLIA.getString("EquippedSkin"));
		Assert.Equal(-1, PlayerPrefsZALNOLIA.getInt("LastLevelCompleted"));
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(GameData.AndroidFlurryKey, FlurryAndroid.SessionApiKey);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SavedProgressIsLoadedAndNotOverwrittenByTheDefaults()
	{
		PlayerPrefs.SetInt("PlayerCoins", 1234);
		PlayerPrefs.SetString("EquippedSkin", "Miner");

		BootToMenu();

		Assert.Equal(1234, GameData.GetCurrentPlayerOverallCoins());
		Assert.Equal("Miner", PlayerPrefsZALNOLIA.getString("EquippedSkin"));
	}
}

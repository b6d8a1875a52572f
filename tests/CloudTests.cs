/*
 * Drives the cloud-sync popup from the store scene through Host's simulated frames and
 * NativeDialogs answers. It checks that progress written to PlayerPrefs is shown, saved, loaded
 * back on a wiped device and followed by a restart through "Start" to "MainMenu". SetProgress
 * seeds the keys both tests read back at the end, and Answer pairs each tap with its dialog reply.
 * The second test covers the offline and signed-out paths, where the save writes no cloud data and
 * progress stays local.
 */
using UnityEngine;
using Xunit;

public class CloudTests : GameTest
{
	const string Goal = "Goal_Main_Miner_level3";
	/// <summary>
	/// The achievement's Android ID is used as a plain PlayerPrefs key; the 42 stored under it
	/// checks that such counters survive the round trip.
	/// </summary>
	static readonly string Count = AchievementTracker.GetAchievement("Breaking Camp").AchievementID_Android;

	/// <summary>
	/// Each value is set before the save and read back after PlayerPrefs.DeleteAll, so it can only
	/// return through the loaded data.
	/// </summary>
	static void SetProgress()
	{
		PlayerPrefs.SetInt("PlayerPoints", 777);
		PlayerPrefs.SetString("EquippedSkin", "Clown");
		PlayerPrefs.SetInt("Clown", 1);
		PlayerPrefs.SetInt(Goal, 1);
		PlayerPrefs.SetInt(Goal + "_AllComplete", 1);
		PlayerPrefs.SetInt(Count, 42);
	}

	/// <summary>
	/// The tap opens the confirm dialog and the answer is given at once, so the order of the two
	/// calls matters.
	/// </summary>
	static void Answer(Component button, string answer)
	{
		Tap(button);
		NativeDialogs.Instance.Answer(answer);
	}

	[Fact]
	public void SyncCloudComparesProgressSavesItAndLoadsItBackOnAWipedDeviceThenRestarts()
	{
		SetProgress();
		// 1234 becomes the coin total, which the popup shows with a thousands separator as
		// "1,234".
		StoreScene.BootToStore(1234);
		Tap(GameObject.Find("SyncCloudBtn").GetComponent<SyncCloudBtn>());
		Host.Run(1);
		var popup = Object.FindObjectOfType<CloudPopup>();
		Assert.Equal(new[] { "1,234", "1", "1" }, new[] { popup.coinsLocalTextLocal.text, popup.purchasedItemsTextLocal.text, popup.levelsCompletedTextLocal.text });

		Answer(GameObject.Find("Save").GetComponent<CloudSave>(), "OK");
		// 2.5 simulated seconds let the save finish before the cloud column is read.
		Host.Run(2.5f);
		Assert.Equal(new[] { "1,234", "1", "1" }, new[] { popup.coinsLocalTextCloud.text, popup.purchasedItemsTextCloud.text, popup.levelsCompletedTextCloud.text });

		PlayerPrefs.DeleteAll();
		Answer(GameObject.Find("Load").GetComponent<CloudLoad>(), "OK");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Start", 1));
		// The load restarts through "Start" within one second, then has up to 30 seconds to boot
		// back to the menu.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));

		Assert.Equal(1234, GameData.GetCurrentPlayerOverallCoins());
		Assert.Equal(777, GameData.GetCurrentPlayerOverallPoints());
		Assert.Equal("Clown", PlayerPrefs.GetString("EquippedSkin"));
		// "EquippedMelee" was never set before the save; after the restart it reads "Fists".
		Assert.Equal("Fists", PlayerPrefs.GetString("EquippedMelee"));
		Assert.Equal(new[] { 1, 1, 1, 42 }, new[] { PlayerPrefs.GetInt("Clown"), PlayerPrefs.GetInt(Goal), PlayerPrefs.GetInt(Goal + "_AllComplete"), PlayerPrefs.GetInt(Count) });
		Assert.Single(GameObject.FindGameObjectsWithTag("IAP"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithoutSignInOrCloudDataSaveAndLoadOnlyLogCloudNotAvailableAndTheLoadRestartsKeepingTheProgress()
	{
		SetProgress();
		StoreScene.BootToStore(1234);
		PlayGameServices.SignOut();
		var sync = GameObject.Find("SyncCloudBtn").GetComponent<SyncCloudBtn>();
		// With no internet the tap opens no popup, so reachability is restored before the next
		// tap.
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		Tap(sync);
		Host.Run(1);
		Assert.False(Object.FindObjectOfType<CloudPopup>());

		Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Tap(sync);
		Host.Run(1);
		Answer(GameObject.Find("Save").GetComponent<CloudSave>(), "OK");
		Answer(GameObject.Find("Load").GetComponent<CloudLoad>(), "Cancel");
		// While signed out, Save and a cancelled Load leave cloud slot 0 null and the coins at
		// 1234.
		Assert.Null(PlayGameServices.CloudDataForKey(0));
		Assert.Equal(1234, PlayerPrefs.GetInt("PlayerCoins"));
		Tap(GameObject.Find("Cancel").GetComponent<CloudSyncBackBtn>());
		Host.Run(2);
		Assert.False(Object.FindObjectOfType<CloudPopup>());

		Tap(sync);
		Host.Run(1);
		// Even with no cloud data, OK on Load restarts the game, logs "CLOUD NOT AVAILABLE" and
		// keeps the local coins.
		Answer(GameObject.Find("Load").GetComponent<CloudLoad>(), "OK");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Start", 1));
		Assert.Contains("CLOUD NOT AVAILABLE", Host.Log);
		Assert.Equal(1234, PlayerPrefs.GetInt("PlayerCoins"));

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		Host.Run(2);
		Tap(GameObject.Find("SyncCloudBtn").GetComponent<SyncCloudBtn>());
		Host.Run(1);
		Answer(GameObject.Find("Load").GetComponent<CloudLoad>(), "OK");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Start", 1));
		// After the restart the player is signed in again, and the load still keeps 1234 coins and
		// the Goal flag.
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(new[] { 1234, 1 }, new[] { PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt(Goal) });
		Assert.Empty(Host.Errors);
	}
}

/*
 * Drives the achievement tracker from the store scene and checks each place a result lands. The
 * count is saved in PlayerPrefs under the achievement's Android ID, together with a "_completed"
 * flag. Increments and unlocks are recorded by PlayGameServices, a single event is logged through
 * FlurryAndroid, and popup banners are queued on screen. Each test boots the store first, then
 * reports progress by display name and resolves IDs with Id. The second test also checks that
 * progress made while signed out is stored but not sent, and that the AchievementBtn only signs in
 * when the network is reachable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>
	/// Resolves a display name to its Android ID, the key that both PlayerPrefs and
	/// PlayGameServices are checked under.
	/// </summary>
	static string Id(string name) { return AchievementTracker.GetAchievement(name).AchievementID_Android; }

	[Fact]
	public void ReachingTheTotalCompletesItOnceAndShowsItsBannerThenTheNextOneInTurn()
	{
		StoreScene.BootToStore(0);
		string camp = Id("Breaking Camp");
		AchievementTracker.TrackAchievementAdd("Breaking Camp", 60);
		AchievementTracker.TrackAchievementAdd("Breaking Camp", 40);
		AchievementTracker.TrackAchievementSet("Clown Crusher", 1);
		// 60 + 40 reaches the 100 tents the banner names, so completion happens on the second add.
		// The extra 5 brings the stored total to 105 and is still sent as an increment, but it
		// must not unlock or log a second time.
		AchievementTracker.TrackAchievementAdd("Breaking Camp", 5);

		Assert.Equal(105, PlayerPrefs.GetInt(camp));
		Assert.Equal(1, PlayerPrefs.GetInt(camp + "_completed"));
		Assert.Equal(new[] { 60, 40, 5 }, PlayGameServices.IncrementedAchievements.Where(i => i.Key == camp).Select(i => i.Value));
		Assert.Equal(new[] { camp, Id("Clown Crusher") }, PlayGameServices.UnlockedAchievements);
		Assert.Single(FlurryAndroid.LoggedEvents, "Achievement Get: Breaking Camp");

		var first = Object.FindObjectOfType<AchievementBarPopup>();
		Assert.Equal("BREAKING CAMP", first.TextTopPath.guiText.text);
		Assert.Equal("DESTROYED 100 CARNY TENTS.", first.TextBottomPath.guiText.text);
		// After 2.2 seconds the first banner is down at y 0, while the second waits at y 1 until
		// the first is removed.
		Host.Run(2.2f);
		Assert.Equal(0, first.transform.position.y, 2);
		// Last(b => b) skips objects without the component, because a missing Unity component
		// converts to false.
		var second = GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<AchievementBarPopup>()).Last(b => b);
		Assert.Equal("CLOWN CRUSHER", second.TextTopPath.guiText.text);
		Assert.Equal(1, second.transform.position.y);
		Host.Run(4);
		Assert.False(first);
		Assert.True(second.transform.position.y < 1);
		Host.Run(5);
		Assert.False(second);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SignedOutTheCountIsStoredButNotSentTheAchievementButtonAsksForSignInAndTheUnlockFollowsIt()
	{
		StoreScene.BootToStore(0);
		var button = GameObject.Find("AchievementBtn").GetComponent<GameCenterBtn>();
		Tap(button);
		Assert.Contains("PlayGameServices: showing the achievements", Host.Log);

		PlayGameServices.SignOut();
		AchievementTracker.TrackAchievementAdd("Splatter Up", 10);
		Assert.Equal(10, PlayerPrefs.GetInt(Id("Splatter Up")));
		Assert.Empty(PlayGameServices.IncrementedAchievements);
		Assert.Empty(PlayGameServices.UnlockedAchievements);

		// With no network, a tap must not sign in. On the LAN it signs in, and Single on the log
		// shows that it does not open the achievements a second time.
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		Tap(button);
		Assert.False(PlayGameServices.isSignedIn());
		Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Tap(button);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Single(Host.Log, "PlayGameServices: showing the achievements");
		// This single point, added to the 10 stored while signed out, is expected to complete
		// Splatter Up and unlock it now that the player is signed in.
		AchievementTracker.TrackAchievementAdd("Splatter Up", 1);
		Assert.Equal(new[] { Id("Splatter Up") }, PlayGameServices.UnlockedAchievements);
		Assert.Single(FlurryAndroid.LoggedEvents, "Achievement Get: Splatter Up");
		Assert.Empty(Host.Errors);
	}
}

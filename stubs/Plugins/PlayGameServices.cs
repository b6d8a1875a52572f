// Stand-in for the Google Play Game Services plugin: a local player's sign-in, cloud save slots kept in memory, and achievements recorded.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

/// <summary>
/// Every slot has a local state (setStateData / stateDataForKey) and a cloud copy held in memory
/// for the run: updateCloudDataForKey pushes the local state to the cloud, loadCloudDataForKey pulls
/// the cloud's into the local state, and clearCloudDataForKey / deleteCloudDataForKey empty both.
/// The cloud and achievement calls need a signed-in player; without one they are logged and do
/// nothing. Achievement calls are recorded as they are made.
/// </summary>
public class PlayGameServices
{
	static bool signedIn;
	static readonly Dictionary<int, string> localState = new Dictionary<int, string>();
	static readonly Dictionary<int, string> cloud = new Dictionary<int, string>();
	static readonly List<KeyValuePair<string, int>> increments = new List<KeyValuePair<string, int>>();
	static readonly List<string> unlocks = new List<string>();

	/// <summary>For tests: every incrementAchievement call, in order (achievement id, steps).</summary>
	public static readonly ReadOnlyCollection<KeyValuePair<string, int>> IncrementedAchievements = increments.AsReadOnly();
	/// <summary>For tests: every unlockAchievement call's achievement id, in order.</summary>
	public static readonly ReadOnlyCollection<string> UnlockedAchievements = unlocks.AsReadOnly();

	internal static void ResetState()
	{
		signedIn = false;
		localState.Clear();
		cloud.Clear();
		increments.Clear();
		unlocks.Clear();
	}

	/// <summary>For tests: what the in-memory cloud holds for a slot (null when empty).</summary>
	public static string CloudDataForKey(int key)
	{
		string data;
		return cloud.TryGetValue(key, out data) ? data : null;
	}

	/// <summary>For tests: signs the local player out again, as if the sign-in was lost.</summary>
	public static void SignOut()
	{
		signedIn = false;
	}

	public static void enableDebugLog(bool shouldEnable)
	{
	}

	/// <summary>Signs in the local player.</summary>
	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("PlayGameServices: signed in");
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void getLocalPlayerInfo()
	{
	}

	public static void setStateData(string data, int key)
	{
		localState[key] = data;
	}

	/// <summary>The local state of a slot; null when it holds nothing.</summary>
	public static string stateDataForKey(int key)
	{
		string data;
		return localState.TryGetValue(key, out data) ? data : null;
	}

	public static void updateCloudDataForKey(int key, bool useRemoteDataForConflictResolution)
	{
		if (!CloudReady("updateCloudDataForKey")) return;
		string data;
		if (localState.TryGetValue(key, out data) && data != null) cloud[key] = data;
		else cloud.Remove(key);
	}

	public static void loadCloudDataForKey(int key, bool useRemoteDataForConflictResolution)
	{
		if (!CloudReady("loadCloudDataForKey")) return;
		string data;
		if (cloud.TryGetValue(key, out data)) localState[key] = data;
		else localState.Remove(key);
	}

	public static void clearCloudDataForKey(int key, bool useRemoteDataForConflictResolution)
	{
		if (!CloudReady("clearCloudDataForKey")) return;
		cloud.Remove(key);
		localState.Remove(key);
	}

	public static void deleteCloudDataForKey(int key, bool useRemoteDataForConflictResolution)
	{
		if (!CloudReady("deleteCloudDataForKey")) return;
		cloud.Remove(key);
		localState.Remove(key);
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		if (!CloudReady("incrementAchievement")) return;
		increments.Add(new KeyValuePair<string, int>(achievementId, numSteps));
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!CloudReady("unlockAchievement")) return;
		unlocks.Add(achievementId);
	}

	public static void showAchievements()
	{
		Debug.Log("PlayGameServices: showing the achievements");
	}

	static bool CloudReady(string call)
	{
		if (signedIn) return true;
		Debug.Log("PlayGameServices: " + call + " ignored, no player is signed in");
		return false;
	}
}

/// <summary>The description of one achievement as the service lists it; the game only declares a list of them.</summary>
public class GPGAchievementMetadata
{
}

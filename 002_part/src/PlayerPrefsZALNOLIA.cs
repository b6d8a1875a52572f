/*
 * Wraps Unity PlayerPrefs in short get, set, has, save and delete calls, and mirrors chosen keys
 * to and from cloud slot 0 of PlayGameServices as a single JSON object. Both directions use the
 * same key set: coins, points, three equipped item strings, and four goal keys for each of ten
 * levels on every planet in GameData.Planets. They also cover each purchasable item ID and two
 * keys per achievement. SaveToCloud writes only values that mark something earned. LoadFromCloud
 * wipes local prefs, then sets only the keys found in the JSON. Keys that were never saved
 * therefore read back as PlayerPrefs' default 0 after a load.
 */
using System;
using UnityEngine;
using SimpleJSON;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public static class PlayerPrefsZALNOLIA
{
	[NonSerialized]
	static UnityScript.Lang.Array PlayerPrefStrings = new UnityScript.Lang.Array();
	
	[NonSerialized]
	static UnityScript.Lang.Array PlayerPrefInts = new UnityScript.Lang.Array();
	
	[NonSerialized]
	static UnityScript.Lang.Array PlayerPrefFloats = new UnityScript.Lang.Array();
	
	public static void setString(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
	}
	
	public static void setFloat(string key, float val)
	{
		PlayerPrefs.SetFloat(key, val);
	}
	
	public static void setInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}
	
	public static string getString(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static float getFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}
	
	public static int getInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	/// <summary>
	/// The key is typed as object so callers can pass non-string values. Any non-string is
	/// converted to a string through the Boo runtime before the lookup.
	/// </summary>
	public static bool checkHas(object key)
	{
		object obj = key;
		if (!(key is string))
		{
			{
				obj = RuntimeServices.Coerce(obj, typeof(string));
			}
		}
		return PlayerPrefs.HasKey((string)obj);
	}
	
	public static void save()
	{
		PlayerPrefs.Save();
	}
	
	public static void deleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Local prefs are wiped only when the cloud has a saved state to replace them; when not signed
	/// in, or with nothing saved in the cloud, the player restarts with the local progress.
	/// </summary>
	public static void LoadFromCloud()
	{
		string serializedData = null;
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.loadCloudDataForKey(0, true);
			serializedData = PlayGameServices.stateDataForKey(0);
		}
		if (!string.IsNullOrEmpty(serializedData))
		{
			deleteAll();
			JSONNode jsonData = JSON.Parse(serializedData);
			setInt("PlayerCoins", jsonData["PlayerCoins"].AsInt);
			setInt("PlayerPoints", jsonData["PlayerPoints"].AsInt);
			setString("EquippedSkin", (string)jsonData["EquippedSkin"]);
			setString("EquippedMelee", (string)jsonData["EquippedMelee"]);
			setString("EquippedProjectile", (string)jsonData["EquippedProjectile"]);
			// The level loop runs j from 1 to 10 to match SaveToCloud. For a planet named Ice,
			// level 3 gives keys such as "Goal_Main_Ice_level3" and "Goal_Main_Ice_level3_Goal1".
			for (int i = 0; i < GameData.Planets.Length; i++)
			{
				for (int j = 1; j <= 10; j++)
				{
					string goalName = "Goal_Main_" + GameData.Planets[i].WorldName + "_level" + j;
					// A key is copied only when it is present, so an absent key stays unset after
					// the wipe above.
					if (jsonData[goalName] != null)
					{
						setInt(goalName, jsonData[goalName].AsInt);
					}
					string goalAllComplete = goalName + "_AllComplete";
					if (jsonData[goalAllComplete] != null)
					{
						setInt(goalAllComplete, jsonData[goalAllComplete].AsInt);
					}
					string goal1Complete = goalName + "_Goal1";
					if (jsonData[goal1Complete] != null)
					{
						setInt(goal1Complete, jsonData[goal1Complete].AsInt);
					}
					string goal2Complete = goalName + "_Goal2";
					if (jsonData[goal2Complete] != null)
					{
						setInt(goal2Complete, jsonData[goal2Complete].AsInt);
					}
				}
			}
			for (int i = 0; i < GameData.PurchasableItemIDs.Length; i++)
			{
				string skinID = GameData.PurchasableItemIDs[i];
				if (jsonData[skinID] != null)
				{
					setInt(skinID, jsonData[skinID].AsInt);
				}
			}
			foreach (Achievement achievement in AchievementTracker.AchievementList)
			{
				// The Android achievement ID is the prefs key for achievement progress. With
				// "_completed" appended, it is the key for the done flag.
				string achXmlName = achievement.AchievementID_Android;
				if (jsonData[achXmlName] != null)
				{
					setInt(achXmlName, jsonData[achXmlName].AsInt);
				}
				string achCompleteName = achievement.AchievementID_Android + "_completed";
				if (jsonData[achCompleteName] != null)
				{
					setInt(achCompleteName, jsonData[achCompleteName].AsInt);
				}
			}
		}
		else
		{
			Debug.Log("CLOUD NOT AVAILABLE");
		}
		// The restart runs whether or not cloud data was loaded. An object tagged "Game Master"
		// must exist, or FindWithTag returns null and the call fails.
		GameObject gameMaster = GameObject.FindWithTag("Game Master");
		gameMaster.SendMessage("RestartApp");
	}
	
	public static void SaveToCloud()
	{
		if (PlayGameServices.isSignedIn())
		{
			// The slot is cleared and deleted before rebuilding, so the upload replaces the old
			// state instead of merging with it.
			PlayGameServices.clearCloudDataForKey(0, true);
			PlayGameServices.deleteCloudDataForKey(0, true);
			JSONNode stateData = JSONNode.Parse("{}");
			stateData["PlayerCoins"].AsInt = getInt("PlayerCoins");
			stateData["PlayerPoints"].AsInt = getInt("PlayerPoints");
			stateData["EquippedSkin"] = getString("EquippedSkin");
			stateData["EquippedMelee"] = getString("EquippedMelee");
			stateData["EquippedProjectile"] = getString("EquippedProjectile");
			for (int i = 0; i < GameData.Planets.Length; i++)
			{
				for (int j = 1; j <= 10; j++)
				{
					string goalName = "Goal_Main_" + GameData.Planets[i].WorldName + "_level" + j;
					// An unset key reads as 0 here, so it is not written. Only a value of exactly
					// 1 marks a finished level.
					int levelVal = getInt(goalName);
					if (levelVal == 1)
					{
						stateData[goalName].AsInt = levelVal;
					}
					string goalAllComplete = goalName + "_AllComplete";
					// These three keys are checked with checkHas first, although getInt would give
					// 0 for a missing key anyway.
					if (checkHas(goalAllComplete))
					{
						int checkVal = getInt(goalAllComplete);
						if (checkVal == 1)
						{
							stateData[goalAllComplete].AsInt = checkVal;
						}
					}
					string goal1Complete = goalName + "_Goal1";
					if (checkHas(goal1Complete))
					{
						int checkVal = getInt(goal1Complete);
						if (checkVal == 1)
						{
							stateData[goal1Complete].AsInt = checkVal;
						}
					}
					string goal2Complete = goalName + "_Goal2";
					if (checkHas(goal2Complete))
					{
						int checkVal = getInt(goal2Complete);
						if (checkVal == 1)
						{
							stateData[goal2Complete].AsInt = checkVal;
						}
					}
				}
			}
			for (int i = 0; i < GameData.PurchasableItemIDs.Length; i++)
			{
				string skinID = GameData.PurchasableItemIDs[i];
				int skinCheckVal = getInt(skinID);
				if (skinCheckVal == 1)
				{
					stateData[skinID].AsInt = skinCheckVal;
				}
			}
			foreach (Achievement achievement in AchievementTracker.AchievementList)
			{
				string achXmlName = achievement.AchievementID_Android;
				int achievementVal = getInt(achXmlName);
				// Achievement progress is saved for any positive count, while the completed flag
				// is saved only when it equals 1.
				if (achievementVal > 0)
				{
					stateData[achXmlName].AsInt = achievementVal;
				}
				string achCompleteName = achievement.AchievementID_Android + "_completed";
				int achCompleteVal = getInt(achCompleteName);
				if (achCompleteVal == 1)
				{
					stateData[achCompleteName].AsInt = achCompleteVal;
				}
			}
			// The JSON string is placed in slot 0 and only then pushed to the cloud.
			PlayGameServices.setStateData(stateData.ToString(), 0);
			PlayGameServices.updateCloudDataForKey(0, true);
			return;
		}
		Debug.Log("CLOUD NOT AVAILABLE");
	}
}

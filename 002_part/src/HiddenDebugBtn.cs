/*
 * Counts taps and, on every tenth, plays the attached audio and shows a native dialog that offers
 * to turn debug mode on or off, depending on the current flag. Choosing the confirm button calls
 * ToggleSecrets. That method flips the flag and stores it through GameData. It then either spawns
 * the stats prefab and writes 1 to thirty level goal keys, or destroys the object tagged Stats and
 * writes 0 to the same keys. Start reads the flag back from GameData, so the dialog matches the
 * stored state.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Obfuscated secret button to turn on God Mode, unlock all Worlds and Levels, and show FPS
/// </summary>
[System.Serializable]
public class HiddenDebugBtn  : TouchGUIObject
{
	/// <summary>
	/// Spawned at the origin when debug mode turns on; turning it off finds the object by the Stats
	/// tag, so the prefab needs that tag to be removed.
	/// </summary>
	public GameObject StatsObject;
	/// <summary>
	/// Taps since the last trigger; it resets to 0 at the threshold, so with tapAmountNeeded of 10
	/// the dialog opens on taps 10, 20, 30 and so on.
	/// </summary>
	private int amountTapped = 0;
	private int tapAmountNeeded  = 10;
	private bool secretEnabled = false;
	
	public override void Start ()
	{
		secretEnabled = GameData.GetGodMode();
	}
	
	/// <summary>
	/// Count the amount of taps on the button until you hit the magic number needed and then present an Android dialog, using a lambda so we don't need to
	/// bother calling C# from Java... woot
	/// </summary>
	public override void Tapped()
	{
		base.Tapped();
		amountTapped++;
		
		if(amountTapped >= tapAmountNeeded)
		{
			// Uses the AudioSource on this GameObject, which must have one.
			audio.Play();
			
			amountTapped = 0;
			
			if(!secretEnabled)
			{
				// The callback compares the chosen label with the literal in the button array, so
				// renaming a button means changing both.
				NativeDialogs.Instance.ShowMessageBox("Enable Debug Mode", "Enable invincibility, unlock all Worlds and Levels, and show FPS?", new string[] { "Cancel", "Enable" }, false, delegate( string button )
				{
					if( button == "Enable" )
					{
						ToggleSecrets();
					}
				});
			}
			else if(secretEnabled)
			{
				NativeDialogs.Instance.ShowMessageBox("Disable Debug Mode", "Disable invincibility and hide FPS?", new string[] { "Cancel", "Disable" }, false, delegate( string button )
				{
					if( button == "Disable" )
					{
						ToggleSecrets();
					}
				});
			}
			
			// Logged as soon as the dialog is requested, before the user can answer, so the value
			// is the flag as it was before any toggle from this dialog.
			FlurryAndroid.logEvent("Secret Button Triggered: " + secretEnabled, false);
		}
	}
	
	private void ToggleSecrets()
	{
		// Flips the flag, so true becomes false and false becomes true; GameData is updated next
		// so the stored mode follows it.
		secretEnabled = secretEnabled == true ? false : true;
			
		GameData.SetGodMode(secretEnabled);
			
		if(secretEnabled)
		{
			//turn on stats and dammage watcher and god mode
			Instantiate(StatsObject, Vector3.zero, Quaternion.identity);
			// Writes 1 to level1 through level10 of the Western, Miner and South worlds.
			UnlockAllLevels();
		}
		else
		{
			//turn off stats and dammage watcher and god mode
			GameObject statsObj = GameObject.FindWithTag("Stats");
			Destroy(statsObj);
			// Writes 0 to all thirty keys, level1 of each world included.
			LockAllLevels();
		}
	}
	
	/// <summary>
	/// Sets the playerprefs key value to enable all levels
	/// </summary>
	private void UnlockAllLevels()
	{
			//western
			PlayerPrefs.SetInt("Goal_Main_Western_level1", 1);
			// Keys follow Goal_Main_<World>_level<N>, the same shape StartLevelLetsGoBtn builds
			// from the world name and the selected level plus one.
			PlayerPrefs.SetInt("Goal_Main_Western_level2", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level3", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level4", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level5", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level6", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level7", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level8", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level9", 1);
			PlayerPrefs.SetInt("Goal_Main_Western_level10", 1);
			
			//miner
			PlayerPrefs.SetInt("Goal_Main_Miner_level1", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level2", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level3", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level4", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level5", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level6", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level7", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level8", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level9", 1);
			PlayerPrefs.SetInt("Goal_Main_Miner_level10", 1);
			
			//south
			PlayerPrefs.SetInt("Goal_Main_South_level1", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level2", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level3", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level4", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level5", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level6", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level7", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level8", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level9", 1);
			PlayerPrefs.SetInt("Goal_Main_South_level10", 1);
	}
	
	/// <summary>
	/// disable all levels except first level
	/// </summary>
	protected virtual void LockAllLevels()
	{
			//western
			PlayerPrefs.SetInt("Goal_Main_Western_level1", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level2", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level3", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level4", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level5", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level6", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level7", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level8", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level9", 0);
			PlayerPrefs.SetInt("Goal_Main_Western_level10", 0);
			
			//miner
			PlayerPrefs.SetInt("Goal_Main_Miner_level1", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level2", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level3", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level4", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level5", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level6", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level7", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level8", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level9", 0);
			PlayerPrefs.SetInt("Goal_Main_Miner_level10", 0);
			
			//south
			PlayerPrefs.SetInt("Goal_Main_South_level1", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level2", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level3", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level4", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level5", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level6", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level7", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level8", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level9", 0);
			PlayerPrefs.SetInt("Goal_Main_South_level10", 0);
	}
}

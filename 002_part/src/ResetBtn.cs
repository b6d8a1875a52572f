using System;
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for restting the progress of the game
/// </summary>
[System.Serializable]
public class ResetBtn  : TouchGUIObject
{
	/// <summary>
	/// Filled in Start but never read in Tapped.
	/// </summary>
	private MenuNavigator menuNavigator;
	
	public override void Start ()
	{
		GameObject menuObj = GameObject.FindWithTag("MenuNavigator");
		
		if(menuObj != null)
		{
			menuNavigator = (MenuNavigator) menuObj.GetComponent(typeof(MenuNavigator));
		}
		else
		{
			Debug.LogError("ERROR: No Menu Navigator!");
		}
	}
	
	/// <summary>
	/// Delete all save data after the dialog is confirmed
	/// </summary>
	public override void Tapped()
	{
		base.Tapped();
		// Only the "OK" label runs the reset; "Cancel" and dismissing the dialog leave all data
		// untouched.
		NativeDialogs.Instance.ShowMessageBox( "Reset Game?", "Are you sure you want to delete your game progress, ditch your purchased weapons and dump your coin cache?", new string[] { "Cancel", "OK" }, false, delegate( string button )
		{
			if( button == "OK" )
			{
				//must delete play prefs and native data or else settings menu will restore data
				PlayerPrefsZALNOLIA.deleteAll();
				Debug.LogWarning("DELETED ALL SETTINGS");
			
				//nav to splash, restart for clean slate (probably not needed)
				GameObject.FindWithTag("Game Master").SendMessage("RestartApp");
			}
		});
	}
}

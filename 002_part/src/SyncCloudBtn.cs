/*
 * Resolves the tagged MenuNavigator in Start and logs an error if it is absent; a tap opens the
 * cloud sync confirmation dialog only when the internet is reachable and the navigator was found.
 */
using System;
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for Syncing with Sparkync Cloud
/// </summary>
[System.Serializable]
public class SyncCloudBtn  : TouchGUIObject
{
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
	
	public override void Tapped()
	{
		base.Tapped();
		
		if(GameData.getInternetReachability() && menuNavigator != null)
		{
			//show dialog to confirm syncing
			menuNavigator.ShowSyncCloudDiag();
		}
	}	
}

/*
 * Looks up the tagged MenuNavigator in Start and, on tap, asks it to hide the reset confirmation
 * dialog; if the lookup failed, an error is logged and taps do nothing.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for canceling from restting the progress of the game
/// </summary>
[System.Serializable]
public class ResetCancelBtn  : TouchGUIObject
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
		
		if(menuNavigator != null)
		{
			menuNavigator.HideConfirmResetDiag();
		}
	}
}

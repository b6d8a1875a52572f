using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for confirming restting the progress of the game
/// </summary>
[System.Serializable]
public class ResetConfirmBtn : TouchGUIObject
{
	public override void Tapped()
	{
		// Deletes immediately with no prompt; the confirmation step belongs to the screen that
		// shows this button.
		base.Tapped();
		
		//must delete play prefs and native data or else settings menu will restore data
		PlayerPrefsZALNOLIA.deleteAll();
		
		Debug.LogWarning("DELETED ALL SETTINGS");
		
		//nav to splash, restart for clean slate (probably not needed)
		GameObject.FindWithTag("Game Master").SendMessage("RestartApp");
	}
}

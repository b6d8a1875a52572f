/*
 * Confirms cloud sync when tapped: saves player prefs to the cloud, then has the
 * MenuNavigator-tagged object hide the dialog.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmCloudConfirmDiag : TouchGUIObject {
	
	//CONSTRUCTOR: ConfirmCloudConfirmDiag.cs
	public ConfirmCloudConfirmDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		PlayerPrefsZALNOLIA.SaveToCloud();
		GameObject.FindWithTag("MenuNavigator").SendMessage("HideSyncCloudConfirmDiag");
	}
}

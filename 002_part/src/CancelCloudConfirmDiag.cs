/*
 * Closes the cloud-sync confirmation dialog when tapped by messaging the MenuNavigator-tagged
 * object to hide it.
 */
using UnityEngine;

[System.Serializable]
public class CancelCloudConfirmDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelCloudConfirmDiag.cs
	public CancelCloudConfirmDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject.FindWithTag("MenuNavigator").SendMessage("HideSyncCloudConfirmDiag");
	}
}

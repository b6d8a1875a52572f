/*
 * Closes the local-sync confirmation dialog when tapped by messaging the MenuNavigator-tagged
 * object to hide it.
 */
using UnityEngine;

[System.Serializable]
public class CancelLocalConfirmDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelLocalConfirmDiag.cs
	public CancelLocalConfirmDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject.FindWithTag("MenuNavigator").SendMessage("HideSyncLocalConfirmDiag");
	}
}

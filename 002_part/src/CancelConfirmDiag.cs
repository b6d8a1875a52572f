/*
 * Closes the confirmation dialog when tapped by messaging the MenuNavigator-tagged object to hide
 * it.
 */
using UnityEngine;

[System.Serializable]
public class CancelConfirmDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelConfirmDiag.cs
	public CancelConfirmDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject.FindWithTag("MenuNavigator").SendMessage("HideConfirmDiag");
	}
}

/*
 * Closes the no-wifi dialog when tapped by messaging the MenuNavigator-tagged object to hide it.
 */
using UnityEngine;

[System.Serializable]
public class CancelNoWifiDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelNoWifiDiag.cs
	public CancelNoWifiDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject.FindWithTag("MenuNavigator").SendMessage("HideNoWifiDiag");
	}
}

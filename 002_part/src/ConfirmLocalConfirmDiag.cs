/*
 * When tapped, loads player prefs from the cloud through PlayerPrefsZALNOLIA.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmLocalConfirmDiag : TouchGUIObject {
	
	//CONSTRUCTOR: ConfirmLocalConfirmDiag.cs
	public ConfirmLocalConfirmDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		PlayerPrefsZALNOLIA.LoadFromCloud();
	}
}

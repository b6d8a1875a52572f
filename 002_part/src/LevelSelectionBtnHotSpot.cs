/*
 * Forwards each tap to the parent object's Tapped, so this area acts as the parent button.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectionBtnHotSpot : TouchGUIObject {
	
	//CONSTRUCTOR: LevelSelectionBtnHotSpot.cs
	public LevelSelectionBtnHotSpot(){

	}

	public override void Tapped(){
		transform.parent.SendMessage("Tapped"); 
	}
}

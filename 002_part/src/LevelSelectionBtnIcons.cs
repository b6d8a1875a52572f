/*
 * HUD texture that copies its parent's anchor offset before the base Awake runs, so it lines up
 * with the parent element.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectionBtnIcons : HUDElementTexture {
	
	//CONSTRUCTOR: LevelSelectionBtnIcons.cs
	public LevelSelectionBtnIcons(){

	}

	public override void Awake () {
		AnchorOffsetAmount = ((HUDElementTexture)transform.parent.GetComponent(typeof(HUDElementTexture))).AnchorOffsetAmount;
		base.Awake ();
	}
}

/*
 * Closes the buy-coin dialog when tapped by asking the scene's controller to hide it.
 */
using UnityEngine;

[System.Serializable]
public class CancelBuyCoinDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelBuyCoinDiag.cs
	public CancelBuyCoinDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject MenuNavigatorTxt = GameObject.FindWithTag("MenuNavigator");
		GameObject GameMasterTxt = GameObject.FindWithTag("Game Master");
		// The menu navigator wins if both tags exist. The game master's hide is a coroutine, so it
		// is started from here.
		if(MenuNavigatorTxt != null)
			((MenuNavigator)MenuNavigatorTxt.GetComponent(typeof(MenuNavigator))).HideBuyCoinDiag();
		else if(GameMasterTxt != null)
			StartCoroutine(((GameMaster)GameMasterTxt.GetComponent(typeof(GameMaster))).HideBuyCoinDiag());
	}
}

/*
 * Closes the need-coins dialog when tapped by asking the scene's controller to hide it.
 */
using UnityEngine;

[System.Serializable]
public class CancelNeedCoinsDiag : TouchGUIObject {
	
	//CONSTRUCTOR: CancelNeedCoinsDiag.cs
	public CancelNeedCoinsDiag(){

	}

	public override void Tapped(){
		base.Tapped();
		GameObject MenuNavigatorTxt = GameObject.FindWithTag("MenuNavigator");
		GameObject GameMasterTxt = GameObject.FindWithTag("Game Master");
		// The menu navigator wins if both tags exist. The game master's hide is a coroutine, so it
		// is started from here.
		if(MenuNavigatorTxt != null)
			((MenuNavigator)MenuNavigatorTxt.GetComponent(typeof(MenuNavigator))).HideNeedCoinsDiag();
		else if(GameMasterTxt != null)
			StartCoroutine(((GameMaster)GameMasterTxt.GetComponent(typeof(GameMaster))).HideNeedCoinsDiag());
	}
}

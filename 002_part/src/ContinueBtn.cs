/*
 * On tap, sends "ContinueGame" by message to the assigned Manager object.
 */
using UnityEngine;

[System.Serializable]
public class ContinueBtn : TouchGUIObject {

	public GameObject Manager;
	
	public override void Tapped ()
	{
		base.Tapped ();
		Manager.SendMessage("ContinueGame");
	}
	
}

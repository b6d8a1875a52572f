/*
 * On tap, sends "RestartLevel" to the assigned Manager object.
 */
using UnityEngine;

[System.Serializable]
public class ReplayBtn : TouchGUIObject {
	
	public GameObject Manager;
		
	public override void Tapped ()
	{
		base.Tapped ();
		Manager.SendMessage("RestartLevel");
	}

}

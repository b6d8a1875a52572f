/*
 * Passes each tap on to the assigned splash object by sending it Continue.
 */
using UnityEngine;

[System.Serializable]
public class Title : TouchGUIObject{
	
	public GameObject TheSplash;
	
	public override void Start(){
		
	}

	public override void Tapped() {
		base.Tapped();
		
		TheSplash.SendMessage("Continue");
	}
	
}

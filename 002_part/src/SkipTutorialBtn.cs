/*
 * Ends the tutorial on tap by messaging the object tagged Tutorial, if one exists.
 */
using UnityEngine;


[System.Serializable]
public class SkipTutorialBtn : TouchGUIObject {

	public override void Tapped()
	{
		base.Tapped();

		GameObject tut = GameObject.FindWithTag("Tutorial");
		if(tut != null)
			tut.SendMessage("EndTutorial");
	}
}

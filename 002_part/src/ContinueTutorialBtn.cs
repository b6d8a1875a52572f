/*
 * Tapping this button sends "HidePopup" to the object tagged Tutorial, and does nothing further
 * when no such object exists.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ContinueTutorialBtn : TouchGUIObject
{
	public override void Tapped ()
	{
		base.Tapped();
		GameObject findWithTag = GameObject.FindWithTag("Tutorial");
		if (findWithTag != null)
		{
			findWithTag.SendMessage("HidePopup");
		}
	}
}

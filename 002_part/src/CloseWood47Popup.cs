/*
 * Tapping this button hides the Wood47 popup through the MenuNavigator component on the object
 * tagged MenuNavigator. That object is looked up once, in Start.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class CloseWood47Popup : TouchGUIObject
{
	private GameObject findMenuNavigator;
	
	
	public override void Start ()
	{
		findMenuNavigator = GameObject.FindWithTag("MenuNavigator");
	}

	
	public override void Tapped ()
	{
		base.Tapped();
		// If no object tagged MenuNavigator existed at Start, the tap only runs the base
		// behaviour.
		if (findMenuNavigator != null)
		{
			((MenuNavigator)findMenuNavigator.GetComponent(typeof(MenuNavigator))).HideWood47Popup();
		}
	}
}

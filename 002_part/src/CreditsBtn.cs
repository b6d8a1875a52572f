/*
 * Opens the credits through the MenuNavigator found by tag in Start.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class CreditsBtn : TouchGUIObject {
	
	private MenuNavigator TheMenuNavigator;
	
	public virtual void Start ()
	{
		GameObject tempObj = GameObject.FindWithTag("MenuNavigator");
		
		if(tempObj != null)
			TheMenuNavigator = ((MenuNavigator)tempObj.GetComponent(typeof(MenuNavigator)));	
	}
	
	public override void Tapped ()
	{
		base.Tapped ();
		
		// There is no check here, so a tagged MenuNavigator must exist before this button is
		// tapped.
		TheMenuNavigator.ShowCredits();
	}
}

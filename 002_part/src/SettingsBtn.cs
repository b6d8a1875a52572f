/*
 * Opens the settings screen through the MenuNavigator found by tag in Start; if none was found, a
 * tap does only the base handling.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class SettingsBtn : TouchGUIObject {
	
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
		
		if(TheMenuNavigator)
			TheMenuNavigator.ShowSettings();
	}
}

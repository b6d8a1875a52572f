/*
 * Back button on the credits screen that returns to settings: Start looks up the MenuNavigator by
 * tag, and a tap does nothing more when it was not found.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class CreditsBackBtn : TouchGUIObject {
	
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

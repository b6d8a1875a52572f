/*
 * Finds the tagged MenuNavigator in Start and, on tap, asks it to show level select; the navigator
 * must be in the scene before the first tap.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Start screen -> level select
/// </summary>
[System.Serializable]
public class StartLevelBackBtn  : TouchGUIObject
{
	private MenuNavigator TheMenuNavigator;
	
	public override void Start ()
	{
		GameObject menuNavObj = GameObject.FindWithTag("MenuNavigator");
		
		if(menuNavObj != null)
		{
			TheMenuNavigator = (MenuNavigator) menuNavObj.GetComponent(typeof(MenuNavigator));
		}
	}
	
	public override void Tapped()
	{
		base.Tapped();
		
		TheMenuNavigator.ShowLevelSelect();
	}
}

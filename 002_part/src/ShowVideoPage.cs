using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for going to video page from main menu
/// </summary>
[System.Serializable]
public class ShowVideoPage  : TouchGUIObject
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
		
		// No null check; tapping throws if no object tagged "MenuNavigator" was found in Start.
		TheMenuNavigator.ShowVideoPage();
	}
}

using UnityEngine;
using Prime31;
using prime31;


/// <summary>
/// Button for going back to the world select page from the settings page
/// </summary>
[System.Serializable]
public class SettingsBackBtn  : TouchGUIObject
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
		
		// A null navigator means no menu scene, so the back button closes the app instead.
		if(TheMenuNavigator)
			TheMenuNavigator.ShowWorldSelect();
		else
			Application.Quit();		//quit app if came from destructible mode
	}
}

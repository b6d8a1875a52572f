/*
 * A tap shows a native Cancel/OK dialog; choosing OK calls gotoSite, which opens the homepage URL
 * with its tracking query parameters only when GameData reports internet reachability.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for going to Burn The Lot Website
/// </summary>
[System.Serializable]
public class WebsiteBtn  : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		NativeDialogs.Instance.ShowMessageBox( "Burn The Lot Website", "Do you want to leave the game to visit the Burn The Lot Website?", new string[] { "Cancel", "OK" }, false, delegate( string button )
		{
			// The label compared here must match the button text passed to ShowMessageBox.
			if( button == "OK" )
			{
				gotoSite();
			}
		});
	}
	
	private void gotoSite()
	{
		if(GameData.getInternetReachability())
		{
			//http://stackoverflow.com/questions/4501037/open-url-in-default-browser-android-unity3d
			Application.OpenURL("http://www.game-homepage.example/?utm_source=App&utm_medium=Android&utm_campaign=BurnTheLot");
		}
	}
}

/*
 * A tap shows a native Cancel/OK dialog; the Twitter page opens in the browser only when OK is
 * chosen and GameData reports internet reachability, otherwise nothing happens.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for going to Burn The Lot Twitter page
/// </summary>
[System.Serializable]
public class TwitterBtn  : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		NativeDialogs.Instance.ShowMessageBox( "Twitter", "Do you want to leave the game to visit the Burn The Lot Twitter page?", new string[] { "Cancel", "OK" }, false, delegate( string button )
		{
			if( button == "OK" && GameData.getInternetReachability() )
			{
				//http://stackoverflow.com/questions/4501037/open-url-in-default-browser-android-unity3d
				Application.OpenURL("http://twitter.com/BurnTheLot");
			}
		});
	}
}

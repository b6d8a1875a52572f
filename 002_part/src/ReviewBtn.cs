/*
 * A tap shows a native Cancel/OK dialog; only OK calls gotoSite, which opens the store page in the
 * browser.
 */
using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for going to Burn The Lot Google Play Page
/// </summary>
[System.Serializable]
public class ReviewBtn  : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		NativeDialogs.Instance.ShowMessageBox( "Review Burn The Lot", "Do you want to leave the game and write a review for Burn The Lot?", new string[] { "Cancel", "OK" }, false, delegate( string button )
		{
			if( button == "OK" )
			{
				gotoSite();
			}
		});
	}
	
	private void gotoSite()
	{
		// When GameData reports no internet, choosing OK has no visible effect and no message is
		// shown.
		if(GameData.getInternetReachability())
		{
			//http://stackoverflow.com/questions/4501037/open-url-in-default-browser-android-unity3d
			Application.OpenURL("http://play.google.com/store/apps/details?id=com.evredor.BurnTheLot");
		}
	}
}

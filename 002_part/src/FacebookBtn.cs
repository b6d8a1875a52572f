/*
 * Confirms with a native dialog before the game is left for the Facebook page; the page opens only
 * if "OK" is chosen and GameData reports internet reachability.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class FacebookBtn : TouchGUIObject {
	public override void Tapped ()
	{
		base.Tapped ();
		
		NativeDialogs.Instance.ShowMessageBox("Facebook", "Do you want to leave the game to visit the Burn The Lot Facebook page?", new string[]{"Cancel", "OK"}, false, (string button) => {
                if(button=="OK")
                {
                	if(GameData.getInternetReachability())
						Application.OpenURL ("http://facebook.com/BurnTheLot");
                }
			});
		
	}
}

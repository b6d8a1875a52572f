/*
 * Asks for confirmation in a native two-button dialog, and only when "OK" is chosen replaces the
 * local save with the cloud copy through PlayerPrefsZALNOLIA.LoadFromCloud.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class CloudLoad : TouchGUIObject {


	public override void Tapped ()
	{
		base.Tapped ();
		
		NativeDialogs.Instance.ShowMessageBox("Overwrite Local Save?", "Are you sure you want to overwrite your local save data with your cloud save data?\n\n(Note: The app will restart after loading your cloud data.)", new string[]{"Cancel", "OK"}, false, (string button) => {
                if(button=="OK")
                {
                	PlayerPrefsZALNOLIA.LoadFromCloud();
                }
			});
	}
}

/*
 * Asks for confirmation in a native dialog and, only on "OK", overwrites the cloud save with local
 * data through PlayerPrefsZALNOLIA.SaveToCloud; "Cancel" does nothing.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class CloudSave : TouchGUIObject {


	public override void Tapped ()
	{
		base.Tapped ();
		
		NativeDialogs.Instance.ShowMessageBox("Overwrite Cloud Save?", "Are you sure you want to overwrite your cloud save data with your local save data?", new string[]{"Cancel", "OK"}, false, (string button) => {
                if(button=="OK")
                {
                	PlayerPrefsZALNOLIA.SaveToCloud();
                }
			});
	}
}

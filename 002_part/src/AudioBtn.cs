/*
 * Toggles the stored "GameAudio" setting between 0 and 1 through GameData on each tap, and keeps
 * the button texture in step; Start shows the saved state.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class AudioBtn : TouchGUIObject {
	
	public Texture AudioON;
	public Texture AudioOFF;
	
	public virtual void Start ()
	{
		SetBtn(PlayerPrefsZALNOLIA.getInt("GameAudio"));	
	}
	
	public override void Tapped ()
	{
		base.Tapped ();
		
		int curAudioSetting = PlayerPrefsZALNOLIA.getInt("GameAudio");
		
		if(curAudioSetting == 0)
		{
			GameData.SetAudio(1);
			SetBtn(1);
		}
		else if(curAudioSetting == 1)
		{
			GameData.SetAudio(0);
			SetBtn(0);
		}
	}

	public virtual void SetBtn (int val)
	{
		// Any value other than 1, including a missing setting, shows the off texture.
		gameObject.guiTexture.texture = (val == 1) ? AudioON : AudioOFF;
	}
}

/*
 * Handles the quit button on the game-over screen. It acts only while its GUITexture is enabled.
 * It then resets the game through the Game Master, disables the texture so repeat taps do nothing,
 * and loads MainMenu.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class GameOverBtn : TouchGUIObject
{
	public override void Tapped ()
	{
		bool flag = true;
		if (guiTexture.enabled == flag)
		{
			base.Tapped();
			GameObject gameObject = GameObject.FindWithTag("Game Master");
			gameObject.SendMessage("ResetGame");
			guiTexture.enabled = false;
			Application.LoadLevel("MainMenu");
		}
	}
}

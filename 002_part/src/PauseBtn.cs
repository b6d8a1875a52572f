/*
 * A touch button that swaps its texture while pressed and, when tapped, opens the pause menu and
 * freezes time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class PauseBtn : TouchGUIObject {


	public Texture onState;
	public Texture offState;


	public GameObject PauseMenu;


	private bool buttonEnabled;


	public override void Start()
	{
		//kick off enable coroutine
		StartCoroutine(enableButton());
	}

	//delay enabling the button
	IEnumerator enableButton()
	{
		// This waits in scaled time, so taps are ignored for three game seconds after Start.
		yield return new WaitForSeconds(3);

		buttonEnabled = true;
	}

	public override void TapStart()
	{
		base.TapStart();

		gameObject.guiTexture.texture = onState;
	}

	public override void Tapped()
	{
		// Taps are ignored until the button is enabled and while GameData reports the game as
		// stopped.
		if(buttonEnabled && !GameData.GetIsGameStopped())
		{
			base.Tapped();

			PauseMenu.SetActive(true);
			PauseMenu.SendMessage("UpdateData");
			Time.timeScale = 0;
		}
	}

	public override void TapEnd()
	{
		base.TapEnd();

		gameObject.guiTexture.texture = offState;
	}

}

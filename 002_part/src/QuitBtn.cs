/*
 * Leaves a level from the pause menu: spawns the loading screen, resets the GameMaster, hides the
 * pause menu and loads the "MainMenu" scene.
 */
using UnityEngine;

[System.Serializable]
public class QuitBtn : TouchGUIObject {
	
	public GameObject LoadingScreen;
	
	public override void Tapped ()
	{
		base.Tapped ();
		
		GameObject TempObject = (GameObject)GameObject.Instantiate(this.LoadingScreen, Vector3.zero, Quaternion.identity);

		GameObject.FindWithTag("Game Master").SendMessage("ResetGame");
		GameObject.FindWithTag("PauseMenu").SetActive(false);
		
		Application.LoadLevel("MainMenu");
	}

}

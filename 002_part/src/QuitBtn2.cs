/*
 * Quits without touching a pause menu: spawns the loading screen, sends "ResetGame" to the
 * GameMaster and loads "MainMenu".
 */
using UnityEngine;

[System.Serializable]
public class QuitBtn2 : TouchGUIObject {
	
	public GameObject LoadingScreen;
	
	public override void Tapped ()
	{
		base.Tapped ();
		
		GameObject TempObject = (GameObject)GameObject.Instantiate(this.LoadingScreen, Vector3.zero, Quaternion.identity);

		GameObject.FindWithTag("Game Master").SendMessage("ResetGame");
		Application.LoadLevel("MainMenu");
	}

}

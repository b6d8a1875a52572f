/*
 * Spawns the loading screen and sends "RestartLevel" to the object tagged "Game Master"; no scene
 * is loaded here.
 */
using UnityEngine;

[System.Serializable]
public class RetryBtn : TouchGUIObject {
	
	public GameObject LoadingScreen;

	public override void Tapped ()
	{
		base.Tapped ();
		
		GameObject TempObject = (GameObject)GameObject.Instantiate(this.LoadingScreen, Vector3.zero, Quaternion.identity);

		GameObject.FindWithTag("Game Master").SendMessage("RestartLevel");
	}

}

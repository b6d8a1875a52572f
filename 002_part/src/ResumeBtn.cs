/*
 * Unpauses by setting Time.timeScale to curGameTimeScale, which stays 1, and then hides the
 * assigned pause menu.
 */
using UnityEngine;

[System.Serializable]
public class ResumeBtn : TouchGUIObject {
	
	public GameObject PauseMenu;
	
	private float curGameTimeScale;

	public ResumeBtn()
	{
		curGameTimeScale = 1;
	}

	public override void Tapped ()
	{
		base.Tapped ();
		
		Time.timeScale = curGameTimeScale;
		
		this.PauseMenu.SetActive(false);
	}


}

/*
 * Sets up the pause screen. Start uses the GameMaster's current pause image when there is one,
 * then hides the menu. UpdateData fills the counters of the two active side goals from
 * GoalTracker.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[System.Serializable]
public class PauseMenu : MonoBehaviour {

	public GUITexture Main;
	
	private float curGameTimeScale;
	
	public GUIText Goal1Amount;
	public GUIText Goal1Total;
	
	public GUIText Goal2Amount;
	public GUIText Goal2Total;
	
	private Goal[] CurActiveSideGoals;
	
	private GameMaster theGameMaster;
	
	public virtual void Start ()
	{
		GameObject tempObj = GameObject.FindWithTag("Game Master");
		
		if(tempObj != null)
		{
			theGameMaster = ((GameMaster)tempObj.GetComponent(typeof(GameMaster)));
			
			if(theGameMaster.GetCurrentPauseScreen() != null)
				Main.guiTexture.texture = theGameMaster.GetCurrentPauseScreen();
		}
		
		// Deactivates itself after setup, so the menu stays hidden until something activates it.
		gameObject.SetActive(false);
	}

	public virtual void UpdateData ()
	{
		CurActiveSideGoals = GoalTracker.GetCurActiveSideGoals();
		if(CurActiveSideGoals != null)
		{
			// Needs at least two active side goals; counts show as two digits, so 7 shows as 07.
			Goal1Amount.text = String.Format("{0:00}", CurActiveSideGoals[0].AmountCollected);
			Goal1Total.text = String.Format("{0:00}", CurActiveSideGoals[0].AmountNeeded);
			Goal2Amount.text = String.Format("{0:00}", CurActiveSideGoals[1].AmountCollected);
			Goal2Total.text = String.Format("{0:00}", CurActiveSideGoals[1].AmountNeeded);
		}
	}
}

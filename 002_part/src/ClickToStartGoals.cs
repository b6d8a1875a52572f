/*
 * On tap, loads the main and side goals from the assigned PlanetGoals into GoalTracker, sets the
 * round length on GameMaster and starts its timer, removes this button, then starts the
 * start-then-loop music on the object tagged "Music".
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class ClickToStartGoals : TouchGUIObject {
	
	public GameMaster GameMasterPath;
	public PlanetGoals TestPlanetGoals;
	
	public AudioClip musicStart;
	public AudioClip musicLoop;
	
	public int gameTime;
	
	public ClickToStartGoals()
	{
		gameTime = 300;
	}

	public override void Tapped ()
	{
		base.Tapped ();
		
		GoalTracker.SetupMainGoals(TestPlanetGoals.MainGoals);
		GoalTracker.SetupSideGoals(TestPlanetGoals.SideGoals);
		GoalTracker.InitiateGoals();
		GameMasterPath.GameTimeMax = gameTime;
		
		GameMasterPath.StartTimer();
		
		// Destroy takes effect at the end of the frame, so the music setup below still runs.
		Destroy(gameObject);
		
		GameObject MusicMasterObj = GameObject.FindWithTag("Music");
		((MusicManager)MusicMasterObj.GetComponent(typeof(MusicManager))).SetMusic(musicStart, musicLoop);
		((MusicManager)MusicMasterObj.GetComponent(typeof(MusicManager))).StartMusic();

	}
}

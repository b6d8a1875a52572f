using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Button for replaying the intro video of the game
/// </summary>
[System.Serializable]
public class ReplayIntroBtn  : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		
		// Plays on every tap with no counter or confirmation; CancelOnInput lets a touch skip it.
		Handheld.PlayFullScreenMovie("BurnTheLot-gameIntro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput );
	}
}

using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Hidden debug button for displaying the video
/// </summary>
[System.Serializable]
public class HiddenVideoBtn  : TouchGUIObject
{
	private int amountTapped = 0;
	/// <summary>
	/// Three taps play the trailer, and the counter restarts after each play.
	/// </summary>
	private int tapAmountNeeded  = 3;
	
	
	/// <summary>
	/// Count the amount of taps on the button until you hit the magic number needed
	/// </summary>
	public override void Tapped()
	{
		base.Tapped();
		amountTapped++;
		
		if(amountTapped >= tapAmountNeeded)
		{
			amountTapped = 0;
			
			// CancelOnInput lets any touch end the movie early.
			Handheld.PlayFullScreenMovie("BurnTheLot-Trailer.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput );
		}
	}
}

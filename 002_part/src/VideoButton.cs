/*
 * Shows a play or lock icon depending on whether the saved value for LevelUnlockRefID is 1. On tap
 * it plays videoLink full screen only when unlocked, and any input cancels playback.
 */
using UnityEngine;

[System.Serializable]
public class VideoButton : TouchGUIObject 
{
	public Texture lockIcon;
	public Texture playIcon;
	public string videoLink;
	public string LevelUnlockRefID;
	bool unlocked;
	
	public VideoButton()
	{
		videoLink = string.Empty;
		LevelUnlockRefID = string.Empty;
	}

	public virtual void Start()
	{
		checkUnlocked();
	}

	public virtual void checkUnlocked()
	{
		int tempVal = PlayerPrefsZALNOLIA.getInt(LevelUnlockRefID);
		if(tempVal == 1)
		{
			unlocked = true;
			this.guiTexture.texture = playIcon;
		}
		else
		{
			this.guiTexture.texture = lockIcon;
		}
	}

	public override void Tapped()
	{
		base.Tapped();
		if(unlocked)
		{
			Handheld.PlayFullScreenMovie(videoLink, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
	}
}

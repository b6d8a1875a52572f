using UnityEngine;
using System;

/// <summary>
/// Stays alive across scene loads and plays CurMusic once, then switches to CurMusicLoop on repeat,
/// unless PlayOnce was used.
/// </summary>
[Serializable]
public class MusicManager : MonoBehaviour
{

	AudioClip CurMusic;
	AudioClip CurMusicLoop;
	bool hasStarted;
	bool isLooping;
	//If false then it loops go figure
	bool playOnce;
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void SetMusic(AudioClip newMusic, AudioClip newLoop)
	{
		CurMusic = newMusic;
		CurMusicLoop = newLoop;
		// Cleared so Update won't jump to the loop until StartMusic plays the intro.
		hasStarted = false;
	}

	public virtual void StartMusic()
	{
		audio.clip = CurMusic;
		audio.loop = false;
		audio.Play();
		hasStarted = true;
		isLooping = false;
		playOnce = false;
	}

	public virtual void Update()
	{
		//If we're done playing and it isnt looping and it has started once then start looping
		if(!audio.isPlaying && hasStarted && !isLooping && !playOnce)
		{
			isLooping = true;
			audio.clip = CurMusicLoop;
			audio.loop = true;
			audio.Play();
		}
	}

	/// <summary>
	/// Sets playOnce so Update never swaps in the loop track after this clip ends.
	/// </summary>
	public virtual void PlayOnce(AudioClip newMusic)
	{
		CurMusic = newMusic;
		isLooping = false;
		playOnce = true;
		hasStarted = true;
		audio.clip = CurMusic;
		audio.loop = false;
		audio.Play();
	}

}

using UnityEngine;

/// <summary>
/// The voice-over player, tagged "VoiceOver". Made by the GameMaster at launch and kept across scene
/// loads like the MusicManager.
/// </summary>
[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class VoiceOver : MonoBehaviour
{
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// A new clip cuts off the one playing.
	public virtual void PlayVO(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}
	
	public virtual void StopVO()
	{
		audio.Stop();
	}
}

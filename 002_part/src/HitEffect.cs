/*
 * Plays one randomly chosen SoundEffect clip on the attached audio source at start.
 */
using System;
using UnityEngine;

[Serializable]
public class HitEffect : MonoBehaviour
{
	public AudioClip[] SoundEffect;
	public virtual void Start()
	{
		int index = UnityEngine.Random.Range(0, SoundEffect.Length);

		audio.clip = SoundEffect[index];
		audio.Play();
	}

}

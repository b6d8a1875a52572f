/*
 * Extends the AI controller so it plays a random clip from RandomSounds once at start and again
 * whenever rateOfSound seconds have passed, checked in FixedUpdate (with the default 5, at start,
 * then at 5s, 10s and so on). On death it reports to GoalTracker twice, under "Native" and under
 * the damage source with "_Native" appended.
 */
using UnityEngine;

[System.Serializable]
public class NativeAI : AIController {
	public AudioClip[] RandomSounds;
	public int rateOfSound;
	private float soundTimer;

	public NativeAI() {
		rateOfSound = 5;
	}
	
	public override void Start() {
		base.Start();
		
		
		// Sound
		if(RandomSounds.Length > 0)
			PlayRandomSound();
		soundTimer = Time.time;
	}
	
	public override void Death() {
		base.Death();
		
		// Track Goal
		GoalTracker.Track("Native",gameObject);
		GoalTracker.Track(DamageInflictionFrom + "_Native",gameObject);
	}
	
	public override void FixedUpdate () {
		base.FixedUpdate();
		
		// Sound
		if(RandomSounds.Length > 0 && Time.time >= soundTimer + rateOfSound) {
			soundTimer = Time.time;
			PlayRandomSound();
		}
	}
	
	public virtual void PlayRandomSound() {
		// The int overload of Random.Range excludes its upper bound, so the index stays within the
		// array.
		var choose = Random.Range(0,RandomSounds.Length);
		gameObject.audio.clip = RandomSounds[choose];
		gameObject.audio.Play();
	}
}

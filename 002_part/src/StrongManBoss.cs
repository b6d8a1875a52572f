using UnityEngine;
using System.Collections;

/// <summary>
/// Boss with a ground-hit effect and spike sounds.
/// </summary>
[System.Serializable]
public class StrongManBoss : BossAI {
	
	// Extended BossAI class
	//
	// This version is specific for BOSS 1s
	
	public GameObject[] SpikeSoundArray;
	
	public GameObject GroundHitEffect;
	public GameObject GroudHitPOS;
	
	public StrongManBoss() {
	
	}

	/// <summary>
	/// Spawns the hit effect at GroudHitPOS's pose; nothing keeps the returned object.
	/// </summary>
	public virtual void ApplyGroundHit() {
		var spawned = (GameObject)Instantiate(GroundHitEffect, GroudHitPOS.transform.position, GroudHitPOS.transform.rotation);
	}
	
	public override void Start () {
		// Run the standard method first.
		base.Start();
		
		// Now run taunt
		StartCoroutine(ShowTaunt());
	}

	/// <summary>
	/// num must be a valid index into SpikeSoundArray, and each entry needs an AudioSource.
	/// </summary>
	public virtual void PlaySpikeSound(int num) {
		SpikeSoundArray[num].audio.Play();
	}
	
	public virtual IEnumerator ShowTaunt() {
		// Override SUPER
		isReady = false;
		
		yield return new WaitForSeconds(0.5f);
	
		audio.clip = BossTauntSound;
		audio.Play();
		
		// Show boss talking
		var camObj = (BossCamera)BossCameraObject.GetComponent(typeof(BossCamera));
		camObj.CameraShowTaunt();
		
		BossAnimationPath.animation.Play("taunt");
		
		yield return new WaitForSeconds(5);
	
		isReady = true;
		
		BossAnimationPath.animation.Play("attack");
	}
	
	public override void Death() {
		base.Death();
		
		StartCoroutine(DeathAni());
	}
	
	public virtual IEnumerator DeathAni() {
		// A 1 second delay, longer than the other bosses' 0.5 seconds.
		yield return new WaitForSeconds(1);
		
		audio.clip = DeathSound;
		audio.Play();
		
		// Show boss talking
		var camObj = (BossCamera)BossCameraObject.GetComponent(typeof(BossCamera));
		camObj.CameraShowDeath(5,0,"Boss Fortune Teller");
	
		// Boss Animation
		BossAnimationPath.animation.wrapMode = WrapMode.Once;
		BossAnimationPath.animation.Play("death");
	}
	
	// Called when the boss has died and everything has ended
	public virtual void CompleteDeath() {
		// Finish Death
 		FinishDeath();
 		
 		// Drop boss item, as not done in animation
 		DropCollectableItem();
 		
 		// Finish achievement
 		AchievementTracker.TrackAchievementSet("Dead Lift",1);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Boss that rolls barrels from a set of spawn points while a thrower animation plays.
/// </summary>
[System.Serializable]
public class LotLizardBoss : BossAI {
	// Extended BossAI class
	//
	// This version is specific for BOSS 1s
	
	public GameObject BarrelThrowerPath;
	public float BarrelThrowerSpeed;
	public GameObject BarrelObject;
	
	public LotLizardBoss() {
		BarrelThrowerSpeed = 3;
	}
	
	public override void Start () {
		// Run the standard method first.
		base.Start();
		
		// Now run taunt
		StartCoroutine(ShowTaunt());
		
		// Apply throwing speed
		BarrelThrowerPath.animation["Barrel-Roller-Main-v2"].speed = BarrelThrowerSpeed;
	}

	public GameObject[] BarrelRollPoints;

	// Attack 2
	public virtual void ShootBarrel(int num) {
		// Don't if dead!
		if(!isDead) {
			var spawned = (GameObject)Instantiate(BarrelObject, BarrelRollPoints[num].transform.position, BarrelRollPoints[num].transform.rotation);
		}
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
		yield return new WaitForSeconds(0.5f);
	
		audio.clip = DeathSound;
		audio.Play();
		
		// Show boss talking
		var camObj = (BossCamera)BossCameraObject.GetComponent(typeof(BossCamera));
		// The death camera is given the label "Boss Fortune Teller", the same as the other bosses.
		camObj.CameraShowDeath(5,0,"Boss Fortune Teller");
	
		yield return new WaitForSeconds(0.5f);
	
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
 		AchievementTracker.TrackAchievementSet("Dragonslayer",1);
	}
}

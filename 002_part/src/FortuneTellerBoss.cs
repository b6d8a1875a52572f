using UnityEngine;
using System.Collections;

/// <summary>
/// Boss with a missile attack and a two-step bomb attack that marks the player's spot, then drops a
/// bomb there later.
/// </summary>
[System.Serializable]
public class FortuneTellerBoss : BossAI {
	// Extended BossAI class
	//
	// This version is specific for BOSS 1s

	public GameObject ShootPOSpath;
	public GameObject MissleObject;
	public float MissleDamageAmount;
	public GameObject BombObject;
	public GameObject TargetingObject;
	
	public GameObject OverHeadEffect;

	private GameObject thePlayer;

	/// <summary>
	/// Saved by GrabPlayerPOS and read by DropBomb, so the bomb lands where the player stood when
	/// targeted, not where they are now.
	/// </summary>
	private Vector3 playerPOS;
	private Quaternion playerROT;

	public FortuneTellerBoss() {
		MissleDamageAmount = 10;
	}
	
	public override void Start () {
		// Run the standard method first.
		base.Start();
		
		HideOverHeadEffect();
		
		// Find the player, incase we need it later
		var check = GameObject.FindWithTag("Player");
		if(check != null)
			thePlayer = check;
		
		// Now run taunt
		StartCoroutine(ShowTaunt());
	}
	
	//*****
	
	public virtual void HideOverHeadEffect() {
		OverHeadEffect.SetActive(false);
	}
	
	public virtual void ShowOverHeadEffect() {
		OverHeadEffect.SetActive(true);
	}
	
	public virtual IEnumerator ShowTaunt() {
		// Override SUPER
		isReady = false;
	
		// The order below matters: isReady stays false for the whole taunt, so attacks wait
		// roughly 5.5 seconds after Start.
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
	
	// Attack 1
	public virtual void ShootMissle() {
		var spawned = (GameObject)Instantiate(MissleObject, ShootPOSpath.transform.position, ShootPOSpath.transform.rotation);
		// Set damage amount of missle
		spawned.SendMessage("SetDamageAmount", MissleDamageAmount);
	}

	// Attack 2
	public virtual void GrabPlayerPOS() {
		playerPOS = thePlayer.transform.position;
		playerROT = thePlayer.transform.rotation;
		
		// Moves 1.8 units down along the player's up axis, so the marker sits below the player's
		// position, near the ground.
		Instantiate(TargetingObject, playerPOS - thePlayer.transform.up * 1.8f, playerROT);
	}
	
	public virtual void DropBomb() {
		// Same spot and rotation as the targeting marker, but uses the player's current up axis
		// with the stored position.
		var spawned = (GameObject)Instantiate(BombObject, playerPOS - thePlayer.transform.up * 1.8f, playerROT);
		
		// Fix rotationing issues with bombs
		var fixRot = spawned.transform.rotation.eulerAngles - new Vector3(0,90,0);
		var spawnRot = spawned.transform.rotation;
		spawnRot.eulerAngles = fixRot;
		spawned.transform.rotation = spawnRot;
	}
	
	// Death
	public override void Death() {
		// The base death logic runs first, then the animated sequence starts.
		base.Death();
		
		StartCoroutine(DeathAni());
	}
	
	public virtual IEnumerator DeathAni() {
		yield return new WaitForSeconds(0.5f);
		
		audio.clip = DeathSound;
		audio.Play();
		
		// Show boss talking
		var camObj = (BossCamera)BossCameraObject.GetComponent(typeof(BossCamera));
		camObj.CameraShowDeath(5,0,"Boss Fortune Teller");
	
		yield return new WaitForSeconds(0.5f);
	
		// Boss Animation
		BossAnimationPath.animation.wrapMode = WrapMode.Once;
		BossAnimationPath.animation.Play("death");
	}
	
	/// <summary>
	/// Must be called from outside this class, after the death sequence; it runs FinishDeath, then
	/// drops the item.
	/// </summary>
	public virtual void FinishDeathAndDrop() {
		// Finish Death
 		FinishDeath();
 		
 		// Drop boss item, as not done in animation
 		DropCollectableItem();
	}
}

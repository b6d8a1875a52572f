/*
 * Runs a boss version of the enemy spawner: an intro with a camera taunt and boss music, a shield
 * that blocks all damage until the power tower is torn down, and a scripted death sequence. Each
 * frame, Update counts what is left under the power tower and turns it into a damage level.
 * Reaching the lowest level swaps the material, spawns an effect and drops the shield. Only after
 * that does InflictDamage lower health, and reaching zero starts the death animation, which ends
 * in DestroyIt.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class BossShipSpawner : EnemySpawner {
	public GameObject BossCameraObject;
	public GameObject IntroCharPath;
	public GameObject ShipModelPath;
	public GameObject ShipDeathModel;
	public GameObject[] DamageEffect;
	public AudioClip BossMusic;
	public AudioClip BossMusicLoop;
	public GameObject PowerTowerParent;
	public GameObject ShieldObject;
	private bool isDying;
	private int damageShown = -1;
	private bool shieldActive = true;
	
	public override void Start() {
		base.Start();
		StartCoroutine(ShowIntro());
		StartBossMusic();
		PowerTowerParent.animation["C4D Animation Take"].speed = 2;
		
	}
	
	/// <summary>
	/// Timeline: the taunt camera plays at 0.5 s, the intro character walks off at 2.5 s, and at
	/// 4.5 s spawning is switched on and the intro character is destroyed.
	/// </summary>
	public virtual IEnumerator ShowIntro() {
		yield return new WaitForSeconds(0.5f);
		((BossCamera)BossCameraObject.GetComponent(typeof(BossCamera))).CameraShowTaunt();
		yield return new WaitForSeconds(2);
		IntroCharPath.animation.CrossFade("walking_backwards_w_object");
		yield return new WaitForSeconds(2);
		SpawnerEnabled = true;
		EndIntro();
	}
	
	public virtual void EndIntro() {
		Destroy(IntroCharPath);
	}
	
	public override void Update() {
		base.Update();
		// The result counts the tower parent's own Transform plus each active descendant. So 3
		// means the parent and two parts remain, and 1 means only the parent is left; any other
		// count changes nothing.
		Component[] childParts = PowerTowerParent.GetComponentsInChildren(typeof(Transform));
		if (childParts.Length == 1) {
			ShowDamageLevel(2);
		} else if (childParts.Length == 2) {
			ShowDamageLevel(1);
		} else if (childParts.Length == 3) {
			ShowDamageLevel(0);
		}
	}
	
	/// <summary>
	/// isDying keeps a repeat call from replaying the sequence. The death model replaces the live
	/// one at 0.5 s, then rises and spins until it is hidden at 3.9 s, when the death effect and
	/// drop appear; DestroyIt runs at 6.9 s.
	/// </summary>
	public virtual IEnumerator StartDeathAni() {
		if(!isDying) {
			isDying = true;
			SpawnerEnabled = false;
			RemoveAllSpawnedEnemies();
			collider.enabled = false;
			theGameMaster.AddTime(15);
			yield return new WaitForSeconds(0.5f);
			GameObject newShip = (GameObject) Instantiate(ShipDeathModel, ShipModelPath.transform.position, ShipModelPath.transform.rotation);
			// Parenting to the spawner makes the "islocal" rise below move relative to it.
			newShip.transform.parent = transform;
			
			if (ShipModelPath != null) Destroy(ShipModelPath);
			((BossCamera)BossCameraObject.GetComponent(typeof(BossCamera))).CameraShowDeath(2.5f, 2.5f, "easeInOutExpo");
			iTween.RotateBy(newShip, iTween.Hash("amount", new Vector3(0.2f, 1.5f, 0), "time", 3.2f, "delay", 0.3f, "easeType", "easeInExpo"));
			iTween.MoveTo(newShip, iTween.Hash("y", 25, "islocal", true, "time", 3.3f, "delay", 0.2f, "easetype", "easeInExpo"));
			yield return new WaitForSeconds(3.4f);
			newShip.SetActive(false);
			Instantiate(DeathEffect, newShip.transform.position, newShip.transform.rotation);
			GameObject newDroppedObject = (GameObject)Instantiate(DroppedObject, newShip.transform.position, newShip.transform.rotation);
			iTween.MoveTo(newDroppedObject.gameObject, iTween.Hash("position", transform.position, "delay", 3, "time", 2, "easetype", "easeOutBounce"));
			yield return new WaitForSeconds(3);
			DestroyIt();
		}
	}
	
	/// <summary>
	/// Skips the death effect and drop, since StartDeathAni has already spawned them. It still
	/// reports to GoalTracker under both the plain and the weapon-prefixed name.
	/// </summary>
	public override void DestroyIt() {
		if(!isDead) {
			SpawnerEnabled = false;
			isDead = true;
			GoalTracker.Track(TrackerRefName, gameObject);
			GoalTracker.Track(DamageInflictionFrom + "_" + TrackerRefName, gameObject);
			Destroy(gameObject);
		}
	}
	
	public override void InflictDamage(DamageInfo damageInfo) {
		// While the shield is up, damage is discarded. Health is clamped at 0, and the isDead and
		// isDying checks start the death sequence only once.
		if(!shieldActive) {
			CurHealth -= damageInfo.DamageAmount;
			CurHealth = (CurHealth >= 0) ? CurHealth : 0;
			DamageInflictionFrom = damageInfo.WeaponRefName;
			if (CurHealth <= 0 && !isDead && !isDying) StartCoroutine(StartDeathAni());
		}
	}
	
	/// <summary>
	/// damageShown holds the last level applied, so the per-frame calls from Update act only when
	/// the level changes. The initial -1 lets level 0 apply once. Nothing happens while
	/// TentModelPath is null.
	/// </summary>
	public virtual void ShowDamageLevel(int num) {
		// show damage state as the power tower parts are removed
		if(TentModelPath != null) {
			// full health
			if (num == 0 && damageShown != 0) {
				damageShown = 0;
				TentModelPath.renderer.material = DamagedTexturesFull;
			// first damage state
			} else if (num == 1 && damageShown != 1) {
				damageShown = 1;
				TentModelPath.renderer.material = DamagedTexturesMid;
				Instantiate(DamageEffect[0], transform.position, transform.rotation);
			// lowest health
			} else if (num == 2 && damageShown != 2) {
				damageShown = 2;
				TentModelPath.renderer.material = DamagedTexturesLow;
				Instantiate(DamageEffect[1], transform.position, transform.rotation);
				// This is the only path that lowers the shield, so the boss can only be hurt once
				// the tower is down to its parent.
				RemoveShield();
			}
		}
	}
	
	public virtual void RemoveShield() {
		shieldActive = false;
		ShieldObject.SetActive(false);
	}
	
	public virtual void StartBossMusic() {
		// steal the Music Manager and tell it to play
		GameObject musicManagerHolder = GameObject.FindWithTag("Music");
		if(musicManagerHolder != null) {
			MusicManager musicManager = (MusicManager)musicManagerHolder.GetComponent(typeof(MusicManager));
			// set up the music and play
			musicManager.SetMusic(BossMusic, BossMusicLoop);
			musicManager.StartMusic();
		} else {
			Debug.Log("No Music Manager");
		}
	}
}

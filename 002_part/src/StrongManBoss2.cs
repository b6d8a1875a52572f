using UnityEngine;
using UnityScript.Lang;
using System.Collections;

/// <summary>
/// Boss that summons minions in pairs around the waypoint nearest the player.
/// </summary>
[System.Serializable]
public class StrongManBoss2 : BossAI {
	// Boss 2, St Patraks -----------
	//
	// Attacks: Spawn enemies
	
	public GameObject GroundHitEffect;
	public GameObject GroudHitPOS;
	
	public GameObject SpawnnedEnemies;
	public GameObject PoofEffect;
	public int MaxEnemiesToSpawn;
	
	// Find player
	private GameObject ThePlayer;
	
	/// <summary>
	/// Holds references to every summoned minion; destroyed ones show up as null and are pruned in
	/// TriggerAttack.
	/// </summary>
	private Array EnemiesSpawned;
	
	// Waypoint system
	private WaypointHandler BossWaypoints;
	
	public StrongManBoss2() {
		MaxEnemiesToSpawn = 9;
	}
	
	public virtual void ApplyGroundHit() {
		var spawned = (GameObject)Instantiate(GroundHitEffect, GroudHitPOS.transform.position, GroudHitPOS.transform.rotation);
	}
	
	public override void Start () {
		// Run the standard method first.
		base.Start();
		
		// Now run taunt
		StartCoroutine(ShowTaunt());
		
		// Find the player, incase we need it later
		GameObject check = GameObject.FindWithTag("Player");
		if(check != null)
			ThePlayer = check.gameObject;
		
		// Find the waypoint handler for enemy spawning
		var waypointObj = GameObject.FindWithTag("BossWaypoints");
		if(waypointObj != null) {
			BossWaypoints = (WaypointHandler)waypointObj.GetComponent(typeof(WaypointHandler));
			
			// Assign to Enemy Spawns
			((AIController)SpawnnedEnemies.GetComponent(typeof(AIController))).WayPointHandlerObject = BossWaypoints;
		}
		
		// Create array for tracking spawns
		EnemiesSpawned = new Array();
	}
	
	//*****
	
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

		// Get rid of minions
		RemoveAllSpawnedEnemies();
		
		StartCoroutine(DeathAni());
	}
	
	public virtual IEnumerator DeathAni() {
		yield return new WaitForSeconds(0.5f);
		
		audio.clip = DeathSound;
		audio.Play();
		
		// Boss Animation
		BossAnimationPath.animation.Play("death");
		
		// Show boss talking
		var camObj = (BossCamera)BossCameraObject.GetComponent(typeof(BossCamera));
		camObj.CameraShowDeath(5,0,"Boss Fortune Teller");
	}
	
	// Called when the boss has died and everything has ended
	public virtual void CompleteDeath() {
		// Finish Death
 		FinishDeath();
 		
 		// Drop boss item, as not done in animation
 		DropCollectableItem();

 		// Finish achievement
 		AchievementTracker.TrackAchievementSet("Lucha Libre",1);
	}

	public virtual void StartAttack() {
	
	}
	
	public virtual void TriggerAttack() {
		// Find enemies that were spawnned that are no dead
		for(int i=EnemiesSpawned.length-1;i>=0;i--) {
			GameObject enemy = EnemiesSpawned[i] as GameObject;
			if(enemy == null)
				EnemiesSpawned.RemoveAt(i);
		}
		
		// Spawns only while at most 6 are alive, with the default of 9; each call adds 2, so the
		// total tops out at 8.
		if(EnemiesSpawned.length <= MaxEnemiesToSpawn-3) {
			var range = 5f;

			var boss_waypoint = BossWaypoints.GetNearestWaypoint(ThePlayer.transform);
			var waypointObj = BossWaypoints.GetWaypointObject(boss_waypoint);
			var waypointRot = waypointObj.rotation;
			// The two spawn points are 5 units to the right and left of the waypoint.
			var spawnLoc1 = waypointObj.position + waypointObj.right * range;
			var spawnLoc1alt = waypointObj.position + waypointObj.forward * range;
			var spawnLoc2 = waypointObj.position + waypointObj.right * -range;
			var spawnLoc2alt = waypointObj.position + waypointObj.forward * -range;
			
			Instantiate(PoofEffect, spawnLoc1, waypointRot);
			var enemySpawn1 = (GameObject)Instantiate(SpawnnedEnemies, spawnLoc1, waypointRot);
			EnemiesSpawned.Add(enemySpawn1);
			
			Instantiate(PoofEffect, spawnLoc2, waypointRot);
			var enemySpawn2 = (GameObject)Instantiate(SpawnnedEnemies, spawnLoc2, waypointRot);
			EnemiesSpawned.Add(enemySpawn2);
		}
	}
	
	//*************
	
	public virtual void RemoveAllSpawnedEnemies() {
		// Find enemies that were spawnned that are no dead
		foreach(GameObject theEnemy in EnemiesSpawned) {
			// Destroyed minions compare equal to null under Unity's rules, so they are skipped.
			if(theEnemy != null) { // if not null, then Destroy and drop it
				Destroy(theEnemy);
		    }
		}
	}
	
	//*************
	
	public virtual void TriggerWeaponEffect() {
	}
}

/*
 * Spawns enemies at a spawn point on a timer, picking each at random from common, rare or
 * mini-boss prefab pools, and tracks the live ones in SpawnedEnemyArray up to maxNumEnemies. It
 * also takes damage and swaps the tent model's material by remaining health. On death it spawns a
 * death effect and either an enemy or an item drop, reports to GoalTracker and destroys itself.
 * Awake must create the array before Start or Update use it.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public partial class EnemySpawner : MonoBehaviour {
	public string TrackerRefName = "Spawner";
	public bool SpawnerEnabled = true;
	public bool isIndestructible;
	public float MaxHealth = 100;
	public float CurHealth = 100;
	public GameObject SpawnLocationRef;
	public GameObject SpawnerHUDMarker;
	public GameObject[] CommonSpawnable;
	public GameObject[] RareSpawnable;
	public GameObject[] MiniBossSpawnable;
	public WaypointHandler WaypointHandler;
	public int maxNumEnemies = 10;
	public float spawnRate = 5.0f;
	/// <summary>
	/// Time of the last timed spawn. It starts at 0, so the first timed spawn comes once Time.time
	/// reaches spawnRate.
	/// </summary>
	private float timerTime;
	public UnityScript.Lang.Array SpawnedEnemyArray;
	public GameObject SpawnEffect;
	public GameObject DeathEffect;
	public GameObject TentModelPath;
	public Material DamagedTexturesFull;
	public Material DamagedTexturesMid;
	public Material DamagedTexturesLow;
	public bool isDead = false;
	enum DropTypeList {item, enemy};
	/// <summary>
	/// Starts as enemy; only SetDropItem switches it to item, and DestroyIt uses it to decide what
	/// is left behind.
	/// </summary>
	DropTypeList DropType = DropTypeList.enemy;
	public GameObject DroppedObject;
	public GameObject EnemyDrop;
	private GameObject SpawnerModelObject;
	protected GameMaster theGameMaster;
	protected string DamageInflictionFrom = "null";
	
	public virtual void Awake() {
		SpawnedEnemyArray = new UnityScript.Lang.Array();
	}
	
	public virtual void Start() {
        GameObject GameMasterHolder = GameObject.FindWithTag("Game Master");
        if (GameMasterHolder != null)
		{
			theGameMaster = (GameMaster)GameMasterHolder.GetComponent("GameMaster");
		}
		// spawn first enemy
		if (SpawnerEnabled) {
			int CommonNum = UnityEngine.Random.Range(0, CommonSpawnable.Length);
			StartCoroutine(SpawnCommonEnemy(CommonNum));
		}
	
		// Instantiate HUD Marker, add to Players Objective Marker Object
		GameObject MarkerHolder = GameObject.FindWithTag("HUD Objective Markers");
		// Both the tagged holder and a marker prefab are needed; if either is missing, no marker
		// is made and a warning is logged.
		if(MarkerHolder != null && SpawnerHUDMarker != null) {
			GameObject newSpawnerHUDMarker = (GameObject)Instantiate(SpawnerHUDMarker, Vector3.zero, Quaternion.identity);
			HUDSpawnerMarker tmpScript = (HUDSpawnerMarker)newSpawnerHUDMarker.GetComponent(typeof(HUDSpawnerMarker));
			tmpScript.SetTarget(gameObject);
			newSpawnerHUDMarker.transform.parent = MarkerHolder.transform;
		} else {
			Debug.LogWarning("Players Objective Marker Object Not Found!");
		}
	}
	
	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Spawner.psd");
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(transform.position, 3);
	}
	
	public virtual void Update() {
		if (SpawnerEnabled && !GameData.GetIsGameStopped()) {
			float timeDiff = Time.time - timerTime;
			// timerTime resets only when a spawn starts. While the cap is reached, the next spawn
			// fires on the first frame a slot frees up.
			if ( timeDiff >= spawnRate ) { 
				// The count grows only when a spawn coroutine adds its enemy after 0.5 s, so
				// enemies still in that delay are not counted.
				if (SpawnedEnemyArray.length < maxNumEnemies) {
					// Random.value can return both 0 and 1, so PercentNum runs from 0 to 100.
					// Values 0 to 55 pick common, 56 to 95 rare and 96 to 100 mini-boss; for
					// example, 0.97 gives 97, a mini-boss.
					int PercentNum = (int)(UnityEngine.Random.value * 100);
					// 55% for an Common Enemy to Spawn
					if (PercentNum <= 55) {
						int CommonNum = UnityEngine.Random.Range(0, CommonSpawnable.Length);
						StartCoroutine(SpawnCommonEnemy(CommonNum));
					// 40% for an Rare Enemy to Spawn
					} else if(PercentNum > 55 && PercentNum <= 95) {
						int RareNum = UnityEngine.Random.Range(0, RareSpawnable.Length);
						StartCoroutine(SpawnRareEnemy(RareNum));
					// 5% chance a Mini boss will Spawn
					} else if (PercentNum > 95 && PercentNum <= 100) {
						if(MiniBossSpawnable.Length > 0) {
							int miniBossNum = UnityEngine.Random.Range(0, MiniBossSpawnable.Length);
							StartCoroutine(SpawnMiniBossEnemy(miniBossNum));
						} else {
							// If no miniboss enemies specified, use the rare spawn
							int RareNum = UnityEngine.Random.Range(0, RareSpawnable.Length);
							StartCoroutine(SpawnRareEnemy(RareNum));
						}
					}
					
					timerTime = Time.time;
				}
			}	
			
			// check that all the current enemies are still enabled and active and are not destroyed
			for (int i = SpawnedEnemyArray.length - 1; i >= 0; i--) {
				GameObject curSpawned = (GameObject)SpawnedEnemyArray[i];
				if (curSpawned == null) {
					SpawnedEnemyArray.RemoveAt(i);
				}
			}
		}
	}
	
	//#########################################################
	// Enable the Enemy Spawner
	//#########################################################
	public virtual void EnableSpawner() {
		SpawnerEnabled = true;
	}
	
	//#########################################################
	// Disable the Enemy Spawner
	//#########################################################
	public virtual void DisableSpawner() {
		SpawnerEnabled = false;
	}
	
	//#########################################################
	// Remove all the Spawned enemies as they loose life 
	// because the Spawner has died.
	//#########################################################
	public virtual void RemoveAllSpawnedEnemies() {
		// Entries stay in the array; Update prunes them once they are destroyed.
		foreach (object obj in SpawnedEnemyArray) {
			GameObject curSpawned = (GameObject)obj;
			if (curSpawned != null) {
				Destroy(curSpawned);
			}
		}
	}
	
	public virtual void SetDropItem(GameObject item) {
		DropType = DropTypeList.item;
		DroppedObject = item;
	}
	
	public virtual void SpawnEnemyEffect() {
		GameObject newObj = (GameObject)Instantiate(SpawnEffect, SpawnLocationRef.transform.position, SpawnLocationRef.transform.rotation);
	}
	
	public virtual System.Collections.IEnumerator SpawnCommonEnemy(int _num) {
		SpawnEnemyEffect();
		yield return new WaitForSeconds(0.5f);
			// The waypoint handler is set on the prefab before cloning, so the new enemy starts
			// with this spawner's handler.
			AIController enemyController = (AIController)CommonSpawnable[_num].GetComponent(typeof(AIController));
			enemyController.WayPointHandlerObject = this.WaypointHandler;
			GameObject enemy = (GameObject)Instantiate (CommonSpawnable[_num], SpawnLocationRef.transform.position , SpawnLocationRef.transform.rotation);
			SpawnedEnemyArray.Add(enemy);
	}
	
	public virtual System.Collections.IEnumerator SpawnRareEnemy(int _num) {
		SpawnEnemyEffect();
		yield return new WaitForSeconds(0.5f);
			AIController enemyController = (AIController)RareSpawnable[_num].GetComponent(typeof(AIController));
			enemyController.WayPointHandlerObject = this.WaypointHandler;
			GameObject enemy = (GameObject)Instantiate (RareSpawnable[_num], SpawnLocationRef.transform.position , SpawnLocationRef.transform.rotation);
			SpawnedEnemyArray.Add(enemy);
	}
	
	public virtual System.Collections.IEnumerator SpawnMiniBossEnemy(int _num) {
		SpawnEnemyEffect();
		yield return new WaitForSeconds(0.5f);
			AIController enemyController = (AIController)MiniBossSpawnable[_num].GetComponent(typeof(AIController));
			enemyController.WayPointHandlerObject = this.WaypointHandler;
			GameObject enemy = (GameObject)Instantiate (MiniBossSpawnable[_num], SpawnLocationRef.transform.position , SpawnLocationRef.transform.rotation);
			SpawnedEnemyArray.Add(enemy);
	}
	
	public virtual void InflictDamage(DamageInfo damageInfo) {
		if(!isIndestructible) {
			CurHealth -= damageInfo.DamageAmount;
			
			// track who did the last damage to the spawner
	        DamageInflictionFrom = damageInfo.WeaponRefName;

			// With MaxHealth 100, health 80 shows the full material, 50 the mid one, and 25 or
			// less the low one. Health is not clamped here and can go below zero.
			if (CurHealth > MaxHealth * 0.75f) {
                TentModelPath.renderer.material = DamagedTexturesFull;
            } else if (CurHealth <= MaxHealth * 0.75f && CurHealth > MaxHealth * 0.25f) {
                TentModelPath.renderer.material = DamagedTexturesMid;
            } else if (CurHealth <= MaxHealth * 0.25f) {
                TentModelPath.renderer.material = DamagedTexturesLow;
            }
			// kill spawner
			if (CurHealth <= 0 && !isDead) {
				DestroyIt();
			}
		}
	}

	public virtual float GetHpPercent() {
		// Returns a fraction; for example, 25 of 100 gives 0.25.
		return CurHealth/ MaxHealth;
	}
	
	public virtual void DestroyIt() {
		if(!isDead) {
			SpawnerEnabled = false;
			isDead = true;
			
			if (this.DeathEffect != null) {
				Instantiate(this.DeathEffect, transform.position, transform.rotation);
			}
			// An enemy drop gets this spawner's waypoint handler. With DropType enemy but no
			// EnemyDrop, the item drop is not tried and only a warning is logged.
			if(DropType == DropTypeList.enemy && EnemyDrop != null) {
				GameObject newDrop = (GameObject)Instantiate(EnemyDrop, transform.position, transform.rotation);
				AIController tmpAIScript = (AIController)newDrop.GetComponent(typeof(AIController));
				tmpAIScript.WayPointHandlerObject = this.WaypointHandler;
			} else if(DropType == DropTypeList.item && DroppedObject != null) {
				Instantiate(DroppedObject, transform.position, transform.rotation);
			} else {
				Debug.LogWarning("No DeathDrop Assigned to " + transform.name);
			}
			
			GoalTracker.Track(TrackerRefName, gameObject);
			// Reports the kill a second time, prefixed with the weapon that dealt the last damage,
			// or "null" if none was recorded.
			GoalTracker.Track( DamageInflictionFrom + "_" + TrackerRefName, gameObject);
			Destroy(gameObject);
		}
	}
}

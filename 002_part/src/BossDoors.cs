using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossDoors : MonoBehaviour 
{
	public DoorCamera DoorCameraPath;
	public GameObject DoorAniPath;
	public GameObject LockPath;
	
	public GameObject CollectableDeviceForSpawners;
	
	SpawnerPlacementHandler spawnerHandler;	//Only if using Spawners. We'll use this to get a list of generated spawner locations and save it for later use.
	
	public BossDoors()
	{
	}
	
	public virtual void Start()
	{
		StartCoroutine(Initiate());
	}
	
	public virtual IEnumerator Initiate()
	{
		// Waits one second so the spawners are placed and tagged before they are searched for.
		yield return new WaitForSeconds(1);
	
		SetupSpawnerDrops();
	}
	
	public virtual IEnumerator OpenDoors()
	{
		// Shows the door camera first, then unlocks after one second and plays the door animation
		// half a second after the sound.
		DoorCameraPath.CameraShow();
		
		yield return new WaitForSeconds(1);
		
		LockPath.SetActive(false);
		
		audio.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		DoorAniPath.animation.Play();
	}
	
	void SetupSpawnerDrops()
	{
		GameObject[] curSpawners = GameObject.FindGameObjectsWithTag("Spawner");
			
		// With fewer than 3 spawners no device drops are assigned at all.
		if(curSpawners.Length >= 3)	//If we have spawners specific item handling.
		{
			// Shuffling first means three random spawners each drop the device, so the placement
			// differs between runs.
			Helpers.RandomizeArray(curSpawners);	//Shuffle array to get different results.
			
			//Assign the correct drop item for each chosen spawner.
			((EnemySpawner)curSpawners[0].GetComponent(typeof(EnemySpawner))).SetDropItem(CollectableDeviceForSpawners);
			((EnemySpawner)curSpawners[1].GetComponent(typeof(EnemySpawner))).SetDropItem(CollectableDeviceForSpawners);
			((EnemySpawner)curSpawners[2].GetComponent(typeof(EnemySpawner))).SetDropItem(CollectableDeviceForSpawners);
		}
	}

}

using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Trigger in front of the boss doors (tagged "DoorTrigger"): once the three keys the spawners drop
/// are collected, the player walking in opens the doors, and the trigger goes.
/// </summary>
[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class DoorTrigger : MonoBehaviour
{
	public BossDoors DoorsToOpen;
	
	public virtual void Awake()
	{
		((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).isTrigger = true;
	}
	
	public virtual void OnTriggerEnter(Collider col) {	
		if(col.gameObject.tag == "Player" && GoalTracker.GetTrackedObject("HintKey").amount >= 3)
		{
			DoorsToOpen.StartCoroutine(DoorsToOpen.OpenDoors());
			Object.Destroy(gameObject);
		}
	}
}

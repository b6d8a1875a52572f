using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Trigger tagged "BossTrigger": the main goal hands it the boss with SetupTrigger, and the player
/// reaching it drops that boss in at the BossDropPoint, which begins the fight; the trigger goes.
/// </summary>
[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class BossTrigger : MonoBehaviour
{
	public BossDropPoint DropPoint;
	private GameObject BossObject;
	
	public virtual void Awake()
	{
		((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).isTrigger = true;
	}
	
	public virtual void SetupTrigger(GameObject boss)
	{
		BossObject = boss;
	}
	
	public virtual void OnTriggerEnter(Collider col) {	
		if(col.gameObject.tag == "Player" && BossObject != null)
		{
			Instantiate(BossObject, DropPoint.transform.position, DropPoint.transform.rotation);
			Object.Destroy(gameObject);
		}
	}
}

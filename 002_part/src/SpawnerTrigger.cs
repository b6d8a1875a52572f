/*
 * Trigger volume that enables every spawner in its assigned section when the player walks in.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class SpawnerTrigger : MonoBehaviour
{
	public SpawnerPlacementHandler SectionToEnable;
	
	/// <summary>
	/// Forcing isTrigger makes entry raise OnTriggerEnter instead of blocking the player.
	/// </summary>
	public virtual void Awake()
	{
		((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).isTrigger = true;
	}
	
	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Trigger.psd");
		Gizmos.color = Color.yellow;
		Matrix4x4 rotationMatrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
		Gizmos.matrix = rotationMatrix;
		Gizmos.DrawWireCube(Vector3.zero, ((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).size);
	}
	
	public virtual void OnTriggerEnter(Collider col) {	
		
		
		if(col.gameObject.tag == "Player")
		{	
			// Destroying itself makes it fire only once; with no section assigned, it stays and
			// ignores the player.
			if(SectionToEnable != null)
			{
				SectionToEnable.EnableAllSpawners();
				
				Object.Destroy(gameObject);
				
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}

/*
 * Editor marker for the player's start position, drawn as an icon with a white wire sphere.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerStartPoint : MonoBehaviour
{
	
	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "StartPoint.psd");
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 2);
	}
	
}

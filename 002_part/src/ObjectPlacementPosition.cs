/*
 * Marks a spot where objects may be placed and draws a red sphere in the editor; isAvailable
 * starts true and is cleared once the spot is used.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPlacementPosition : MonoBehaviour
{
	public bool isAvailable;
	
	public ObjectPlacementPosition()
	{
		isAvailable = true;
	}
	
	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Object.psd");
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, 2);
	}
	
	public virtual void Awake()
	{
		isAvailable = true;
	}
}

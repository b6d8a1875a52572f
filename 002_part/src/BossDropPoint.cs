/*
 * Draws a BossDrop icon and a white wire sphere of radius 2 at this object's position in the Scene
 * view.
 */
using UnityEngine;

[System.Serializable]
public class BossDropPoint : MonoBehaviour 
{
	public BossDropPoint()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "BossDrop.psd");
	    Gizmos.color = Color.white;
	    Gizmos.DrawWireSphere(transform.position, 2);
	}
}

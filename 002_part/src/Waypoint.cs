/*
 * Marks each waypoint in the Scene view with the Waypoint.psd gizmo icon at its position.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint : MonoBehaviour {
	public virtual void OnDrawGizmos() {
	    Gizmos.DrawIcon(transform.position, "Waypoint.psd");
	}
}

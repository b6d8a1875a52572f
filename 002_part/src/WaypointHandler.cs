using UnityEngine;

/// <summary>
/// A path for enemies to walk: its waypoints are the Waypoint objects under it, in hierarchy
/// order, walked in a loop. A waypoint counts as reached within radius.
/// </summary>
[System.Serializable]
public class WaypointHandler : MonoBehaviour
{
	public float radius = 3;
	
	private Transform[] waypoints;

	/// <summary>
	/// Collected on first use, so whichever script asks first, in its Start or later, finds them;
	/// a handler found empty is looked at again next time.
	/// </summary>
	private Transform[] GetWaypoints()
	{
		if (waypoints == null || waypoints.Length == 0)
		{
			Waypoint[] found = GetComponentsInChildren<Waypoint>();
			waypoints = new Transform[found.Length];
			for (int i = 0; i < found.Length; i++)
				waypoints[i] = found[i].transform;
		}
		return waypoints;
	}

	/// <summary>
	/// Index of the waypoint closest to from; 0 when there are none.
	/// </summary>
	public virtual int GetNearestWaypoint(Transform from)
	{
		Transform[] points = GetWaypoints();
		int nearest = 0;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < points.Length; i++)
		{
			float distance = (points[i].position - from.position).sqrMagnitude;
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = i;
			}
		}
		return nearest;
	}

	public virtual Transform GetWaypointObject(int index)
	{
		return GetWaypoints()[index];
	}

	public virtual Vector3 GetWaypointDirection(Transform from, int index)
	{
		return AlongGround(from, GetWaypointObject(index).position - from.position);
	}

	public virtual Vector3 GetDirectionToPlayer(Transform from, Transform player)
	{
		return AlongGround(from, player.position - from.position);
	}

	/// <summary>
	/// The index after current, back to 0 after the last waypoint.
	/// </summary>
	public virtual int SetNextWaypointIndex(int current)
	{
		int count = GetWaypoints().Length;
		if (count == 0)
			return 0;
		return (current + 1) % count;
	}

	/// <summary>
	/// Removes the part of direction along from's up, so on a planet the walker faces along the
	/// ground rather than into it.
	/// </summary>
	private Vector3 AlongGround(Transform from, Vector3 direction)
	{
		Vector3 up = from.up;
		float upAmount = direction.x * up.x + direction.y * up.y + direction.z * up.z;
		return direction - up * upAmount;
	}
}

using UnityEngine;

public class SpawnerPlacementPosition : MonoBehaviour
{
    public WaypointHandler Waypoints;
    public bool isAvailable;

    public SpawnerPlacementPosition()
    {
        isAvailable = true;
    }

    new void OnDrawGizmos()
    {
        //place a spawner icon where we are
        Gizmos.DrawIcon(transform.position, "Spawner.psd");
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position,3);
    }

    //when created set the object to free so we can use it
    new void Awake()
    {
        // Awake runs before any Start, so every position is free before the handler claims it.
        isAvailable = true;
    }
}

/*
 * Places enemy spawners at child placement points in random order. Start gathers the child
 * SpawnerPlacementPosition components, shuffles them, and creates the requested number of
 * spawners, and each spawner gets the waypoints of its point. The placed spawners are kept so that
 * EnableAllSpawners can switch them all on later.
 */
using UnityEngine;

public class SpawnerPlacementHandler : MonoBehaviour
{
    public GameObject Spawner;
    public int NumberOfSpawners;
    SpawnerPlacementPosition[] ObjectPlacements;
    EnemySpawner[] SpawnersCreated;
    
    new void Start()
    {
        //init
        ObjectPlacements = gameObject.GetComponentsInChildren<SpawnerPlacementPosition>();
        //randomize array
        Helpers.RandomizeArray(ObjectPlacements);
        SpawnersCreated = PlaceSpawners(Spawner,NumberOfSpawners);
    }

    /// <summary>
    /// Walks the positions in shuffled order and claims each free one until Amount spawners exist.
    /// If too few positions are free, the array keeps null entries at its end: for example, Amount
    /// 5 with 3 free positions leaves two nulls.
    /// </summary>
    public EnemySpawner[] PlaceSpawners(GameObject Object, int Amount)
    {
        bool anAvailable = true;
        int NumOfObjectsPlaced = 0;
        EnemySpawner[] TempSpawners = new EnemySpawner[Amount];

        //check for positions
        foreach(SpawnerPlacementPosition Position in ObjectPlacements)
        {
            if (Position.isAvailable == anAvailable && NumOfObjectsPlaced < Amount)
            {
                //mark as taken
                Position.isAvailable = false;

                //create object
                GameObject tempGamObj = (GameObject)Instantiate(Object,Position.transform.position,Position.transform.rotation);
                // The spawned prefab needs an EnemySpawner component to receive the waypoints.
                EnemySpawner tempSpawner = (EnemySpawner)tempGamObj.GetComponent(typeof(EnemySpawner));

                //set the waypoints in the spawner
                tempSpawner.WaypointHandler = Position.Waypoints;

                //add it to the list
                TempSpawners[NumOfObjectsPlaced] = tempSpawner;

                NumOfObjectsPlaced++;
                if (NumOfObjectsPlaced == Amount)
                {
                    break;
                }
            }
        }
        return TempSpawners;
    }

    public SpawnerPlacementPosition[] GetPlacementObjects()
    {
        return ObjectPlacements;
    }

    public void EnableAllSpawners()
    {
        foreach(EnemySpawner SpawnerObj in SpawnersCreated)
        {
            // Skips the null slots left when the free positions ran out.
            if (SpawnerObj != null)
                SpawnerObj.SpawnerEnabled = true;
        }
    }
}

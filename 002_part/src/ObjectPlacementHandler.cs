/*
 * Places copies of a prefab on child placement spots in shuffled order, and marks each used spot
 * unavailable so later calls skip it.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ObjectPlacementHandler : MonoBehaviour
{
	
	private ObjectPlacementPosition[] ObjectPlacements;
	
	
	public virtual void Start()
	{
		ObjectPlacements = gameObject.GetComponentsInChildren<ObjectPlacementPosition>();
		Helpers.RandomizeArray(ObjectPlacements);
	}
	
	
	/// <summary>
	/// Stops once amount objects are placed or the spots run out. An amount of zero or less never
	/// equals the counter, so every free spot gets filled.
	/// </summary>
	public virtual void PlaceObjects(GameObject item, int amount) {
		
		bool available;
		available = true;
		
		int itterations = 0;
		
		foreach (ObjectPlacementPosition objPos in ObjectPlacements)
		{
			if(objPos.isAvailable == available)
			{
				objPos.isAvailable = false;
				Instantiate(item, objPos.transform.position, objPos.transform.rotation);
				
				itterations += 1;
				
				if(itterations == amount)
				return;
				
				
			}	
		}
	}
	
}

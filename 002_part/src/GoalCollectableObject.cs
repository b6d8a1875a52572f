/*
 * Goal that, on start, scatters AmountNeeded copies of CollectableObject through the scene's
 * tagged placement handler, or logs a warning and places nothing if no handler is found.
 */
using System;
using UnityEngine;

[Serializable]
public class GoalCollectableObject : Goal
{
	
	
	public GameObject CollectableObject;
	
	private ObjectPlacementHandler objectPlacementHandler;
	
	public override void Initiate()
	{
		base.Initiate();
		
		
		
		
		GameObject OPH = GameObject.FindWithTag("Object Placement Handler");
		if(OPH != null)
		objectPlacementHandler = (ObjectPlacementHandler) OPH.GetComponent(typeof(ObjectPlacementHandler));
		else
		Debug.LogWarning("NO OBJECT PLACEMENT HANDLER FOUND FOR GOAL: " + this.GoalRefName);
		
		// PlaceObjects needs the handler's Start to have run first, because its spot list is built
		// there.
		if(objectPlacementHandler != null)
		objectPlacementHandler.PlaceObjects(CollectableObject, AmountNeeded);
		
		
	}
	

}

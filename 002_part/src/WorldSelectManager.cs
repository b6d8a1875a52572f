/*
 * Passes a request for the next planet to WorldListObj as a Down message.
 */
using UnityEngine;

[System.Serializable]
public class WorldSelectManager : MonoBehaviour 
{
	public GameObject WorldListObj;
	
	public WorldSelectManager()
	{
	}
	
	public virtual void ShowNextPlanet()
	{
		WorldListObj.SendMessage("Down");
	}
}

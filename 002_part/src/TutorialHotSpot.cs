/*
 * When the player enters the trigger, moves the tutorial to SkipToStep, or to the next step if
 * SkipToStep is 0, then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class TutorialHotSpot : MonoBehaviour 
{
	public int SkipToStep;
	public GameObject TutorialPath;
	
	public TutorialHotSpot()
	{
	}

	public virtual void OnTriggerEnter(Collider obj)
	{
		if(obj.collider.tag == "Player")
		{
			if(SkipToStep != 0)
			{
				TutorialPath.SendMessage("GoToStep", SkipToStep);
			}
			else
			{
				TutorialPath.SendMessage("NextStep");
			}
			
			Destroy(this.gameObject);
		}
	}
}

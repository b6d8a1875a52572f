using UnityEngine;


[System.Serializable]
public class HintProgress : MonoBehaviour {
	
	public Texture[] Icons;



	private int keysCollected;

	//------------------------------------------------------------

	public virtual void Update()
	{
		// The typeof check is never null. The index stops rising once it reaches Icons.Length - 1,
		// so the last icon stays without further lookups.
		if(typeof(GoalTracker) != null && keysCollected < Icons.Length - 1)
		{
			//get num of bonus items collected
			keysCollected = GoalTracker.GetTrackedObject("HintKey").amount;

			//display correct icon based on num of bonus items collected
			gameObject.guiTexture.texture = Icons[keysCollected];
		}
	}
}

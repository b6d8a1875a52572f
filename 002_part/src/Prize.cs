using UnityEngine;

[System.Serializable]
public class Prize : MonoBehaviour {
	
	public int amountNeeded = 8; //-- This will be the main count to reach to unlock the prize

	public int amountCollected;
	
	public GameObject lockIcon;
	public GUIText collectedPath;
	public GUIText neededPath;

	//Function: Start
	public virtual void Start () {
	}
	
	//Function: Update
	public virtual void Update () {
			if(collectedPath != null){
				// Updating every frame keeps the labels in step with AddPoint. If collectedPath is
				// set, neededPath must be set too.
				collectedPath.text = string.Empty+amountCollected;
				neededPath.text = string.Empty+amountNeeded;
			}
		
	}
	
	public virtual void AddPoint(){
		// The count keeps going past amountNeeded. The lock hides once the count reaches it, e.g.
		// at 8 of 8.
		amountCollected++;

		if(amountCollected >= amountNeeded)
			lockIcon.gameObject.SetActive(false);
		
	}
	
}

/*
 * Hides itself once the stored "RevivesUsed" count reaches five. Otherwise StartAnimation starts a
 * bounce: after one second the object eases up, then EndBounce drops it back and names BeginBounce
 * as the next step. StopAnimation, also called on disable, clears the flag that BeginBounce
 * checks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReviveBtnPopup : MonoBehaviour {
	private bool Bouncing;
	public virtual void Start ()
	{
		int timesRevived = PlayerPrefsZALNOLIA.getInt("RevivesUsed");
		
		if(timesRevived >= 5)
			gameObject.SetActive(false);
	}
	
	public virtual void StartAnimation ()
	{
		Bouncing = true;
		StartCoroutine(BeginBounce());
	}
	
	public virtual void StopAnimation ()
	{
		Bouncing = false;
	}
	
	private IEnumerator BeginBounce ()
	{
		bool loop = true;
		
		if(Bouncing == loop)
		{
			yield return new WaitForSeconds(1);
			
			GameObject obj = gameObject;
			iTween.MoveTo(obj, iTween.Hash("position", new Vector3(0, .05f, 4), "time", .5f, "easetype", "easeOutQuad", "oncompletetarget", gameObject, "oncomplete", "EndBounce"));
		}
	}
	
	protected virtual void EndBounce ()
	{
		GameObject obj = gameObject;
		iTween.MoveTo(obj, iTween.Hash("position", new Vector3(0, 0, 4), "time", 1, "easetype", "easeOutBounce", "oncompletetarget", gameObject, "oncomplete", "BeginBounce"));
	}
	
	public virtual void OnDisable ()
	{
		StopAnimation();
	}
}

/*
 * Fades its object to zero alpha over two seconds with iTween, then destroys the object in the
 * completion callback.
 */
using UnityEngine;

[System.Serializable]
public class Fade : MonoBehaviour {
	
	public virtual void Start ()
	{
		
		GameObject obj = gameObject;
		iTween.FadeTo(obj, iTween.Hash("amount", 0, "time", 2, "oncomplete", "KillIt", "oncompletetarget", gameObject));
	}

	public virtual void KillIt ()
	{
		Destroy(gameObject);
	}
}

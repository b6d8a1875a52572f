/*
 * A banner that survives scene loads, slides down into view, waits two seconds, slides back up and
 * destroys itself. SetBannerText fills the child text and re-runs its HUDElementText layout.
 * ShowBanner starts the sequence, and each iTween completion calls the next step on this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class TitleBarPopup : MonoBehaviour {

	public GameObject TextTopPath;
	
	protected GUIText TopText;
	protected HUDElementText TopHUDText;
	
	private bool isShown;

	//------------------------------------------------------------

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);

		Vector3 pos = transform.position;
		// A viewport y of 1 starts the banner at the top edge, which ShowBanner slides it down
		// from.
		pos.y = 1;
		transform.position = pos;
		
		TopText = (GUIText)TextTopPath.GetComponent(typeof(GUIText));
		TopHUDText = (HUDElementText)TextTopPath.GetComponent(typeof(HUDElementText));
	}
	
	//------------------------------------------------------------
	
	//display text in the banner
	public virtual void SetBannerText(string text)
	{
		string newText = null;
		
		//do not exceed desired num of characters
		int desiredCharNum = 50;
		// Text longer than 50 characters is cut to 50 and given "...", for 53 characters in total.
		if(text.Length > desiredCharNum)
		{
			newText = text.Substring(0, desiredCharNum);
			newText += "...";
		}
		else
			newText = text;
		
		TopText.text = newText.ToUpper();
		// Re-runs scaling and positioning so the anchors use the new text's measured size.
		TopHUDText.Init();
	}
	
	//------------------------------------------------------------
	
	//animate the banner onto the view
	public virtual IEnumerator ShowBanner()
	{
		// As an iterator, this body runs only when enumerated, for example through StartCoroutine;
		// isShown stops a second call from starting another tween.
		if(!isShown)
		{
			isShown = true;
			
			iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 1, "easetype", "easeOutExpo", "oncomplete", "EndBanner", "oncompletetarget", gameObject));
		}
		
		yield break;
	}

	//------------------------------------------------------------
	
	//animate the show banner off the view
	public virtual IEnumerator EndBanner()
	{
		yield return new WaitForSeconds (2);
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 1, "time", 1, "easetype", "easeInExpo", "oncomplete", "DestroyBanner", "oncompletetarget", gameObject));
	}

	//------------------------------------------------------------
	
	public virtual void DestroyBanner()
	{
		DestroyObject(gameObject);
	}
	
}

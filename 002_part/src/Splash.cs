/*
 * Runs the opening sequence. Start parks the loading icon off screen, spawns the game master,
 * fades in and schedules an automatic advance after delay seconds. ContinueToTitle fades out,
 * hides the credit texture, fades back in and, after another delay, moves on. ContinueToMenu
 * slides the loading icon up and loads MainMenu a second later. isOnTitle and isLoading let each
 * step run once, whether it is reached by timer or by tap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
[System.Serializable]
public class Splash : MonoBehaviour
{
	public GameObject GameMasterObj;
	public int delay = 3;
	public GameObject FadeOutObj;
	public GameObject loadingIcon;
	public GameObject creditScreen;
	public GameObject titleScreen;
	
	private bool isFadeing = false;
	private bool isOnTitle = false;
	private bool isLoading = false;
	
	private bool loadingGameData = false;
	private string expPath;
	private bool alreadyLogged;
	private bool downloadStarted;
	
	public virtual void Start()
	{
		//start off screen
		int offY = -1;
		Vector3 pos = loadingIcon.transform.position;
		pos.y = offY;
		loadingIcon.transform.position = pos;
		
		Instantiate(GameMasterObj, new Vector3(0,0,0), Quaternion.identity);
		
		FadeIn();
		
		StartCoroutine(AutoContinue());
	}
	
	public virtual void Continue()
	{
		// Reached from Credits and Title taps via SendMessage and ignored while a fade-out is
		// running; the first accepted call moves to the title, later calls move to the menu.
		if(!loadingGameData && !isFadeing)
		{
			//only allow input once game data is loaded
			if(!isOnTitle)
			{
				StartCoroutine(ContinueToTitle());
			}
			else if(isOnTitle)
			{
				StartCoroutine(ContinueToMenu());
			}
		}
	}
	
	public virtual IEnumerator AutoContinue()
	{
		yield return new WaitForSeconds(delay);
		
		StartCoroutine(ContinueToTitle());
	}
	
	public virtual IEnumerator ContinueToTitle()
	{
		if(!isOnTitle)
		{
			isOnTitle = true;
			FadeOut();
			
			// Half a second matches the fade-out time, so the credit texture is hidden only once
			// the screen is covered.
			yield return new WaitForSeconds(0.5f);
				
			creditScreen.guiTexture.enabled = false;
				
			FadeIn();
			
			yield return new WaitForSeconds(delay);
			
			StartCoroutine(ContinueToMenu());
		}
	}
	
	public virtual IEnumerator ContinueToMenu()
	{
		if(!isLoading)
		{
			isLoading = true;
			
			iTween.MoveTo(loadingIcon.gameObject, iTween.Hash("y", 0.0f, "time", 1));
		
			yield return new WaitForSeconds(1);
			
			Application.LoadLevel("MainMenu");
		}
	}
	
	public virtual void FadeOut()
	{
		FadeOutObj.SetActive(true);
		isFadeing = true;
		iTween.FadeTo(FadeOutObj, iTween.Hash("amount", 1, "time", 0.5f, "oncomplete", "FadeOutComplete", "oncompletetarget", this.gameObject ));	
	}
	
	public virtual void FadeOutComplete()
	{
		isFadeing = false;
	}
	
	public virtual void FadeIn()
	{
		iTween.FadeTo(FadeOutObj, iTween.Hash("amount", 0, "time", 0.5f, "oncomplete", "FadeInComplete", "oncompletetarget", this.gameObject ));	
	}
	
	public virtual void FadeInComplete()
	{
		isFadeing = false;
		FadeOutObj.SetActive(false);	//causes nullpointer in FadeIn, but seems to not be an issue
	}
}

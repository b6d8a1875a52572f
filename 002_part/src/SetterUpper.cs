using UnityEngine;
using Prime31;
using prime31;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SetterUpper : MonoBehaviour
{
	public GameObject SplashObj;
	private bool loadingGameData = false;
	private string expPath;
	private bool alreadyLogged;
	private bool downloadStarted;
	
	public virtual void Awake()
	{
		GameData.ScreenWidth = Screen.width;
		
		QualitySniffer.SetQuality();
	}
	
	public virtual void Start()
	{
		// A loadable "Android" resource means the content is already present, so the splash starts
		// without the download path.
		if(Resources.Load("Android") != null)
		{
			StartCoroutine(BeginSplashPage());
		}
		else
		{
			//useful when playing from hier.. f5 & select expTest
			LoadAndroidOBB();
		}
	}
	
	public virtual void LoadAndroidOBB(){
		loadingGameData = true;
		
		// Already expanded, sweet. If false, the file can't be found or there were other problems.
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		// A null path means no storage could be found; the only choice offered quits the app.
		if( expPath == null )
			NativeDialogs.Instance.ShowMessageBox( "Oops!", "No storage is available... Please fix the issue and try again...", new string[] { "OK" }, false, delegate( string button )
			{ Application.Quit();} );
		
		else{
			//check to see if main or each patch is available
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			if(mainPath != null)
			{
				StartCoroutine(loadGame());
			}
			else if(mainPath == null )
			{
				NativeDialogs.Instance.ShowMessageBox( "Download Burn The Lot", "Burn The Lot needs to download around 300MB of game content. It's recommended to use a Wi-Fi connection.", new string[] { "Download", "Cancel" }, false, delegate( string button )
				{
					if( button == "Download" )
					{
						// Starts the download, then begins polling at once; loadGame waits until
						// the content can actually be loaded.
						GooglePlayDownloader.FetchOBB();
						StartCoroutine(loadGame());
					}
					else{
						// Any answer other than "Download" closes the app, because the game cannot
						// run without this content.
						Application.Quit();
					}});
			}
				
		}
	}
	
	/// <summary>
	/// Loads the game once the download is complete, then starts the coroutine to switch to the menu
	/// </summary>
	IEnumerator loadGame(){
		// Polls every half second with no timeout; if the content never becomes loadable the
		// progress dialog stays open for good.
		bool testResourceLoaded = false;	//needed to manually test because menu was loading before Andriod folder was available
		
		NativeDialogs.Instance.ShowProgressDialog( "Loading Burn The Lot", "Please wait...", false, false );
		
		while(!testResourceLoaded){
			yield return new WaitForSeconds(0.5f);
			
			testResourceLoaded = Resources.Load("Android") != null ? true : false;
		}
		
		NativeDialogs.Instance.HideProgressDialog();
		
		StartCoroutine(BeginSplashPage());
	}
	
	public virtual IEnumerator BeginSplashPage(){
		// The one-second pause comes before the splash is created, on both the preloaded and the
		// downloaded path.
		yield return new WaitForSeconds(1);
		Instantiate(SplashObj, new Vector3(0,0,0), Quaternion.identity);
	}
}

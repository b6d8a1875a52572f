using UnityEngine;
using System.Collections;

public class MenuNavigator : MonoBehaviour
{
	
	///All menu screens and dialoges and Object (Screens and Dialoges to be instantiated if they havent already been)
	public string BasePath = "Prefabs/GUI/";
	public string WorldSelect;
	public string LevelSelect;
	public string StartLevel;
	public string CharacterSelect;
	public string Settings;
	public string VideoPage;
	public string Credits;
	
	public string ConfirmDiag;
	public string BuyCoinDiag;
	public string NeedCoinsDiag;
	public string ConfirmResetDiag;
	
	public string SyncCloudDiag;
	public string SyncLocalConfirmDiag;
	public string SyncCloudConfirmDiag;
	public string wood47popup;
	public string prizePopup;
	
	public GameObject FadeOutObj;
	public GameObject CharacterCamera;
	public GameObject CharacterSelectBtn;
	public GameObject CharacterBackBtn;
	public GameObject SettingsBtn;
	public GameObject AchievementBtn;
	public GameObject BuyCoinsBtn;
	public CharacterSelectModelDisplay CharactorModelDisplay;
	public GameObject LoadingMenuPopup;
	//Music and Voice Overs
	public AudioClip MusicStart;
	public AudioClip MusicLoop;
	/// What planet was akect in the world select
	int SelectedPlanet;
	
	bool onLoadingScreen = false;
	
	///the previous, and current content pages
	GameObject PrevScreen;
	GameObject CurScreen;
	GameObject CurDiag;
	GameObject PrevDiag;
	GameObject tempLoadingPopup;
	VoiceOver VoiceOverObj;
	MusicManager TheMusicManager;
	GameMaster TheGameMaster;
	int lastLevelCompleted = -1;
	///
    
	//used to prevent scene from changing before scenes are finished changing
	bool isAnimating;
    
	/// <summary>
	/// Starts true so the first FadeIn in Start deactivates the black overlay; with false,
	/// FadeInComplete would leave FadeOutObj active.
	/// </summary>
	bool FadedOut = true;
	bool GreyedOut = false;
    
	GameObject Wood47Popup;
	GameObject PrizePopup;
	
	string CurDiagName = string.Empty;
	
	public virtual void Awake()
	{
		// The video plays in Awake so it runs before the menu fades in, and the saved flag limits
		// it to the first launch.
		if (!PlayerPrefsZALNOLIA.checkHas("FirstVideoWatched")) {
			playVideo();
		}
	}
	
	//fades in from black
	//sets the screen to level select if the player has already beaten level 1
	public virtual void Start()
	{
		CharacterCamera.SetActive(false);
		CharacterBackBtn.SetActive(false);
		
		GameObject TheGMObj = GameObject.FindWithTag("Game Master");
		if (TheGMObj!=null){TheGameMaster = (GameMaster)TheGMObj.GetComponent(typeof(GameMaster));}
		
		GameObject TheVOObj = GameObject.FindWithTag("VoiceOver");
		if (TheVOObj!=null){VoiceOverObj = (VoiceOver)TheVOObj.GetComponent(typeof(VoiceOver));}
		
		GameObject TheMusicObj = GameObject.FindWithTag("Music");
		if (TheMusicObj!=null)
		{
			TheMusicManager = (MusicManager)TheMusicObj.GetComponent(typeof(MusicManager));
			TheMusicManager.SetMusic(MusicStart,MusicLoop);
			TheMusicManager.StartMusic();	
		}
		
		SetCharacterModel("Prefabs/Skins/" + PlayerPrefsZALNOLIA.getString("EquippedSkin"));
		SetWeaponModelRight("Prefabs/Weapons/Melee/" + PlayerPrefsZALNOLIA.getString("EquippedMelee"));
		SetWeaponModelLeft("Prefabs/Weapons/Projectile/" + PlayerPrefsZALNOLIA.getString("EquippedProjectile"));
		
		FadeIn();
		int lastLevel = PlayerPrefsZALNOLIA.getInt("LastLevelCompleted");
		// A saved value 0 to 8 goes straight to level select; -1 or 9 and above opens world
		// select.
		if(lastLevel>-1 && lastLevel<9){
			ShowLevelSelect();
		} else {
			ShowWorldSelect();
		}
		checkPrizeProgress();
		
		// A coin total of 3000 or more triggers the one-time Wood47 popup a second after the menu
		// opens.
		if(GameData.GetCurrentPlayerOverallCoins()>= 3000)
		{
			StartCoroutine(ShowWood47Popup());	
		}
	}
	
    public virtual void playVideo() {
		// CancelOnInput lets a tap skip the video; the flag is written right after, whether or not
		// it was watched to the end.
		Handheld.PlayFullScreenMovie("BurnTheLot-gameIntro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		PlayerPrefsZALNOLIA.setInt("FirstVideoWatched", 1);
	}
	
	//sets character model in character select
	public virtual void SetCharacterModel(string item)
	{
		CharactorModelDisplay.SwapCharactorModel((GameObject)Resources.Load(item));
	}
	
	public virtual void SetWeaponModelRight(string item)
	{
		CharactorModelDisplay.SwapWeaponModelRight((GameObject)Resources.Load(item));
	}
	
	public virtual void SetWeaponModelLeft(string item)
	{
		   
		// The left weapon swap is a coroutine, unlike the other two model swaps.
		StartCoroutine(CharactorModelDisplay.SwapWeaponModelLeft((GameObject)Resources.Load(item)));
	}
	
	//sets the current planetusing an number input
	public virtual void SetSelectedPlanet(int num)
	{
		SelectedPlanet = num;
	}
	
	//returns current selected planet
	public virtual int GetSelectedPlanet()
	{
		return SelectedPlanet;	
	}
	
	//removes previous screen when new one comes on
	public virtual void HidePrevScreen()
	{
		//get the iTween component
		if(PrevScreen!=null){
            iTween tween = (iTween)PrevScreen.GetComponent(typeof(iTween));
			//stop if it is still playing
			if(tween!=null){Destroy(tween);}		
			// Slides to x = 1, the same offscreen side new pages start from, then RemoveIt
			// receives the screen itself as its parameter.
			iTween.MoveTo(PrevScreen, iTween.Hash("time",0.7f,"x",1,"easetype","easeOutExpo","oncomplete","RemoveIt","oncompletetarget",gameObject,"oncompleteparams",PrevScreen));
		}
	}
	
	//removes previous diag when new one comes on
	public virtual void HideCurDiag(bool isFinal)
	{
		//get the iTween component
		if(isAnimating == false && CurDiag!=null){
			if(isFinal){
				FadeIn();					
			}
			isAnimating = true;
			iTween tween = (iTween)CurDiag.GetComponent(typeof(iTween));
			//stop if it is still playing
			if(tween!=null){Destroy(tween);}		
			// Dialogs leave to x = -1, the side they enter from. isAnimating stays true until
			// RemoveDiag, not EndAni, resets it.
			iTween.MoveTo(CurDiag, iTween.Hash("time",0.7f,"x",-1,"easetype","easeOutExpo","oncomplete","RemoveDiag","oncompletetarget",gameObject,"oncompleteparams",CurDiag));
		}
	}
	
	//instantiate new current page
	public virtual IEnumerator showPage(string obj,string onStartCall)
	{
		// isAnimating blocks a second page from starting until the slide-in's EndAni callback
		// clears it, so rapid taps cannot stack screens.
		if(isAnimating == false)
		{
			isAnimating = true;
			///set previous screen as current
			PrevScreen = CurScreen;
			///hide previous screen
			HidePrevScreen();
			
			if(obj == Settings || obj== Credits || obj == VideoPage || obj == StartLevel || obj == CharacterSelect)
			{
				SettingsBtn.SetActive(false);
				AchievementBtn.SetActive(false);
			}
			else
			{
				SettingsBtn.SetActive(true);	
				AchievementBtn.SetActive(true);	
			}
			if(obj == CharacterSelect)
			{
				HideCharacterSelectBtn();
			}
			else if(obj == WorldSelect)
			{
				ShowCharacterSelectBtn();	
			}
			
			if(obj == CharacterSelect || obj == LevelSelect)
			{
				// VoiceOverObj is set only if a "VoiceOver" tagged object exists in Start; without
				// one this throws.
				VoiceOverObj.StopVO();	
			}
			
			///wait if content before new screen appears
			yield return new WaitForSeconds(0.5f);
			
			///set newobject as the prefab that needs to be instantiated
			GameObject newobject = (GameObject)Resources.Load(BasePath + obj);
			
			///instantiate the page which is loaded from the resource folder, offscreen
			CurScreen = (GameObject)Instantiate(newobject,new Vector3(1,0,0),Quaternion.identity);
			
			///Slide the new page on
			Hashtable InAni = iTween.Hash("time",0.7f,"x",0,"easetype","easeOutExpo","onstart",onStartCall,"onstarttarget",gameObject,"oncomplete","EndAni","oncompletetarget",gameObject);
			iTween tween = (iTween)CurScreen.GetComponent(typeof(iTween));
			///stop if it is still playing
			if(tween!=null){Destroy(tween);}
			iTween.MoveTo(CurScreen, InAni);
			
		}
	}
	
	//instansiate current dialog
	public virtual void showDiag(string obj)
	{
		if(isAnimating == false)
		{
			if(obj != CurDiagName)
			{
				isAnimating = true;
				// Touches on the current screen and the fixed buttons are disabled while a dialog
				// is shown and enabled again in RemoveDiag.
				ToggleTouchControls(CurScreen,false);
				GreyOut();
				
				CurDiagName = obj;
				///set newobject as the prefab that needs to be instantiated
				GameObject newobject = (GameObject)Resources.Load(BasePath + CurDiagName);
			
				///instantiate the page which is loaded from the resource folder, offscreen
				CurDiag = (GameObject)Instantiate(newobject,new Vector3(-1,0,0),Quaternion.identity);
			
				///Slide the new page on
				Hashtable InAni = iTween.Hash("time",0.5f,"x",0,"easetype","easeOutExpo","oncomplete","EndAni","oncompletetarget",gameObject);
				iTween tween = (iTween)CurDiag.GetComponent(typeof(iTween));
				///stop if it is still playing
				if(tween!=null){Destroy(tween);}
				iTween.MoveTo(CurDiag, InAni);
			}
		}
	}
	
	public virtual void EndAni()
	{
		isAnimating = false;	
	}
	
	// destroys removed objects after they have gone using coroutines
	public virtual IEnumerator RemoveIt(GameObject GO)
	{
		// One second outlasts the 0.7 second slide-out, so the object is destroyed only once it is
		// offscreen.
		yield return new WaitForSeconds(1);
		Destroy(GO);
	}
	
	//destroys removed diags after they have gone using coroutines
	public virtual IEnumerator RemoveDiag(GameObject GO)
	{
		yield return new WaitForSeconds(1);
		// Clearing the name lets the same dialog be shown again; showDiag skips a name equal to
		// CurDiagName.
		CurDiagName = string.Empty;
		isAnimating = false;
		ToggleTouchControls(CurScreen,true);
		Destroy(GO);
	}
	
	//sets screens to show
	public virtual void ShowSettings()
	{
		StartCoroutine(showPage(Settings,string.Empty));
		VoiceOverObj.StopVO();
	}
	
	public virtual void ShowCredits()
	{
		StartCoroutine(showPage(Credits,string.Empty));
	}
	public virtual void ShowVideoPage()
	{
		StartCoroutine(showPage(VideoPage,string.Empty));
	}
	
	public virtual void ShowWorldSelect()
	{
		StartCoroutine(showPage(WorldSelect,string.Empty));
	}
	
	public virtual void ShowLevelSelect()
	{
		StartCoroutine(showPage(LevelSelect,string.Empty));
	}
	
	public virtual void ShowStartLevel()
	{
		StartCoroutine(showPage(StartLevel,"UpdateStartLevelData"));
	}
	
	public virtual void UpdateStartLevelData()
	{
		CurScreen.SendMessage("UpdateData");
	}
	
	public virtual void ShowCharacterSelect()
	{
		StartCoroutine(showPage(CharacterSelect,string.Empty));
	}
	
	public virtual void HideCharacterSelectBtn()
	{
		CharacterSelectBtn.SetActive(false);
		CharacterBackBtn.SetActive(true);
	}
	
	public virtual void ShowCharacterSelectBtn()
	{
		CharacterSelectBtn.SetActive(true);
		CharacterBackBtn.SetActive(false);
	}
    
	//fade effects
    public virtual void FadeOut()
    {
        if(FadedOut == false)
        {
            FadedOut = true;
        
            FadeOutObj.SetActive(true);
        
            //get the iTween component
            iTween tween = (iTween)FadeOutObj.GetComponent(typeof(iTween));
            //stop if it is still playing
            if(tween!=null){Destroy(tween);}
            // Amount 1 is full black; GreyOut uses 0.4 for a partial dim.
            iTween.FadeTo(FadeOutObj, iTween.Hash("amount",1,"time",0.5f));
        }
    }
    
	//fade mehtod to finish fades
    public virtual void FadeIn()
    {
        //get the iTween component
        iTween tween = (iTween)FadeOutObj.GetComponent(typeof(iTween));
        //stop if it is still playing
        if(tween!=null){Destroy(tween);}
        iTween.FadeTo(FadeOutObj, iTween.Hash("amount",0,"time",0.5f,"oncomplete","FadeInComplete","oncompletetarget",gameObject));
    }
    
    public virtual void FadeInComplete()
    {
        // Both fade-out and grey-out share FadeOutObj, so one fade-in clears both flags; the
        // overlay is deactivated only after the alpha reaches 0.
        if(FadedOut || GreyedOut)
        {
            FadeOutObj.SetActive(false);
            GreyedOut = false;
            FadedOut = false;
        }
    }
    
    public virtual void GreyOut()
    {
        if(GreyedOut == false)
        {
            GreyedOut = true;    
            FadeOutObj.SetActive(true);
        
            //get the iTween component
            iTween tween = (iTween)FadeOutObj.GetComponent(typeof(iTween));
            //stop if it is still playing
            if(tween!=null){Destroy(tween);}
            iTween.FadeTo(FadeOutObj, iTween.Hash("amount",0.4f,"time",0.5f));
        }
    }
	
	///checks to see if you have met the requirements for each planet
	public virtual void checkPrizeProgress()
	{
		for(int i = 0; i <  3;i++)
		{//go through each planet
			bool achieved = false;
			int count = 0;
			// Levels are numbered 1 to 10; each goal key stores 1 when complete, so count reaches
			// 10 only when all ten are done, e.g. nine complete gives count 9 and no prize.
			for(int j = 1; j <= 10; j++)
			{//go through each level
				string goal = "Goal_Main_" + GameData.Planets[i].WorldName + "_level" + j + "_AllComplete";
				int isComplete = PlayerPrefsZALNOLIA.getInt(goal);
				count += isComplete;
				
				if(count >= 10)
				{//if the player has gotton all achievements get the attire
					achieved = true;	
				}
			}
			
			// The level count is reported every run, even when the prize is not yet won, so
			// achievement progress updates partially.
			if(i == 0)
			{
				AchievementTracker.TrackAchievementSet("Wild Wild Best",count);	
			}
			else if(i == 1)
			{
				AchievementTracker.TrackAchievementSet("Striking Gold", count);	
			}
			else if(i == 2)
			{
				AchievementTracker.TrackAchievementSet("Border Crossing", count);	
			}
			
			if(achieved)
			{//if this is true show prize popup
				// The saved flag makes each costume prize award and popup happen once;
				// ShowPrizePopup shows only one popup at a time, so a second world completed in
				// the same run is flagged without its popup.
				if(i == 0 && PlayerPrefsZALNOLIA.getInt("Western") != 1)
				{
					PlayerPrefsZALNOLIA.setInt("Western",1);
                    ShowPrizePopup(0);
				}
				else if(i == 1 && PlayerPrefsZALNOLIA.getInt("Miner") != 1)
				{
					PlayerPrefsZALNOLIA.setInt("Miner",1);
                    ShowPrizePopup(1);
				}
				else if(i == 2 && PlayerPrefsZALNOLIA.getInt("Day Of The Dead") != 1)
				{
					PlayerPrefsZALNOLIA.setInt("Day Of The Dead",1);
                    ShowPrizePopup(2);
				}	
			}
			
		}	
	}
    
    //grey out and add the prize popup
    public virtual void ShowPrizePopup(int num)
    {
        if(this.PrizePopup == null)
        {
            ToggleTouchControls(CurScreen,false);
            GreyOut();
			
            //set newobject as the prefab that needs to be instantiated
            GameObject newobject = (GameObject)Resources.Load(BasePath + prizePopup);
			
            // Placed at z = 100 in front of the current screen rather than slid in; it has no
            // iTween animation and is removed by HidePrizePopup.
            this.PrizePopup = (GameObject)Instantiate(newobject,new Vector3(0,0,100),Quaternion.identity);
            this.PrizePopup.SendMessage("SetPrizeNum",num);
        }
    }
    
    //remove prize popup and fadein
    public virtual void HidePrizePopup()
    {
        Destroy(this.PrizePopup);
        this.PrizePopup = null;
        ToggleTouchControls(CurScreen,true);
        FadeIn();
    }
	
	public virtual IEnumerator ShowWood47Popup()
	{
		int alreadyShown = PlayerPrefsZALNOLIA.getInt("Wood47PopupShown");
		// The saved flag limits this popup to once ever; it is set after the one second wait, so
		// leaving the scene during the wait leaves it unset.
		if(alreadyShown != 1)
		{
			if(Wood47Popup == null)
			{
				yield return new WaitForSeconds(1.0f);
				
				PlayerPrefsZALNOLIA.setInt("Wood47PopupShown",1);
				ToggleTouchControls(CurScreen,false);
				GreyOut();    
			
				//set newobject as the prefab that needs to be instantiated
				GameObject newobject = (GameObject)Resources.Load(BasePath + wood47popup);
			
				//instantiate the page which is loaded from the resource folder, offscreen
				Wood47Popup = (GameObject)Instantiate(newobject,new Vector3(0,0,100),Quaternion.identity);
			}
		}
	}
	
	public virtual void HideWood47Popup()
	{
		Destroy(Wood47Popup);
		Wood47Popup = null;
		ToggleTouchControls(CurScreen,true);
		FadeIn(); 
	}
	
	public virtual void ShowConfirmDiag(SelectableItem item)
	{
		// showDiag returns without changes if a dialog or page is animating, so a request then is
		// dropped; CurDiag is then null, gone or another dialog.
		showDiag(ConfirmDiag);
		if(CurDiagName != ConfirmDiag) return;
		
		ConfirmPurchaseDiag diag = (ConfirmPurchaseDiag)CurDiag.GetComponent(typeof(ConfirmPurchaseDiag));
		diag.Setup(item);		
	}
	
	public virtual void HideConfirmDiag()
	{
		HideCurDiag(true);
	}
	
	
	//need coins diag
	public virtual void ShowNeedCoinsDiag()
	{
		showDiag(NeedCoinsDiag);
	}
	
	public virtual void HideNeedCoinsDiag()
	{
		HideCurDiag(true);	
	}
	
	//Confirm Reset diag
	public virtual void ShowConfirmResetDiag()
	{
		showDiag(ConfirmResetDiag);	
	}
		
	public virtual void HideConfirmResetDiag()
	{
		HideCurDiag(true);
	}
	
	//Cloud Sync Diags
	public virtual void ShowSyncCloudDiag()
	{
		showDiag(SyncCloudDiag);
	}
	
	public virtual void HideSyncCloudDiag()
	{
		HideCurDiag(true);
	}
	
	public virtual IEnumerator ShowSyncLocalConfirmDiag()
	{
		// False keeps the screen greyed because another dialog follows straight after.
		HideCurDiag(false);
		
		// Waits for RemoveDiag to clear isAnimating and CurDiagName; showDiag would otherwise
		// ignore the call while the old dialog is still leaving.
		while(isAnimating)
		{
			yield return null;	
		}
		
		showDiag(SyncLocalConfirmDiag);
	}
		
	public virtual IEnumerator HideSyncLocalConfirmDiag()
	{
		HideCurDiag(false);
		
		while(isAnimating)
		{
			yield return null;	
		}
		
		ShowSyncCloudDiag();
	}
	
	public virtual IEnumerator ShowSyncCloudConfirmDiag()
	{
		HideCurDiag(false);
		
		while(isAnimating)
		{
			yield return null;	
		}
		
		showDiag(SyncCloudConfirmDiag);
	}
		
	public virtual IEnumerator HideSyncCloudConfirmDiag()
	{
		HideCurDiag(false);
		
		while(isAnimating)
		{
			yield return null;	
		}
		
		ShowSyncCloudDiag();
	}
	
	//buy cion diag
	public virtual IEnumerator ShowBuyCoinDiag()
	{
		HideCurDiag(false);
		
		while(isAnimating)
		{
			yield return null;	
		}
		
		showDiag(BuyCoinDiag);
	}
	
	public virtual void HideBuyCoinDiag()
	{
		HideCurDiag(true);
	}
	
	void ToggleTouchControls(GameObject mainObject, bool toggle)
    {
        if(mainObject != null)
        {
            // Includes children so every touch element inside the screen is toggled, not only the
            // root.
            Component[] comps = mainObject.GetComponentsInChildren(typeof(TouchGUIObject));
            
			for(int i = 0; i < comps.Length;i++)
			{
				((TouchGUIObject)comps[i]).enabled = toggle;
			}
        }
		
		((TouchGUIObject)CharacterSelectBtn.GetComponent(typeof(TouchGUIObject))).enabled = toggle;
		((TouchGUIObject)CharacterBackBtn.GetComponent(typeof(TouchGUIObject))).enabled = toggle;
		((TouchGUIObject)SettingsBtn.GetComponent(typeof(TouchGUIObject))).enabled = toggle;
		((TouchGUIObject)BuyCoinsBtn.GetComponent(typeof(TouchGUIObject))).enabled = toggle;
	}
	
	public virtual IEnumerator ShowLoadingScreen()
	{
		FadeOut();
		// Waits for the 0.5 second fade-out to finish before the scene changes.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("LoadingScreen");
	}
    
	public virtual void Update()
	{
		// The character camera shows only while the screen is neither faded nor greyed, so the 3D
		// model never draws over the fade overlay or a dialog. onLoadingScreen is never set true
		// here, so the camera always returns once both flags clear.
		if(GreyedOut|| FadedOut)
		{
			CharacterCamera.SetActive(false);	
		}
		else if(!GreyedOut || !FadedOut)
		{
			if(!onLoadingScreen)
			{
				CharacterCamera.SetActive(true);	
			}
		}
	}
}

/*
 * Keeps a single controller alive across scene loads that sets up the player, the music,
 * voice-over and purchase handlers at start and then drives each level. SetupPlanetGoals must run
 * before LoadPlanet or RestartLevel, because InitPlanetGoals reads the paths it stores. Loading a
 * level scene triggers OnLevelWasLoaded, which runs StartPlanet to place the HUD and player, start
 * the music and start the countdown. FixedUpdate ticks about once a second to show banners, apply
 * the audio setting and count the timer down. Win, death and time-up all end through the shared
 * GameData over/stopped flags, while the coin dialogs share one animation flag.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/*
 * -----------------------------------------------------
 * GameMaster
 * 
 * This should be the first thing loaded.
 * This is the main control that will setup the entire game.
 * Implement the "DontDestoryOnLoad" function to ensure this remains throughout the enitre game.
 * Load the Player and Music Manager within this as they will be needed throughout the entire time frame.
 * -----------------------------------------------------
 */
[System.Serializable]
public class GameMaster : MonoBehaviour
{
	//SET WITHIN UNITY
	public GameObject MainPlayerObject;
	/// <summary>
	/// HUD prefab that StartPlanet spawns; StartTimer and the game-over calls later find it again
	/// by the "HUD" tag.
	/// </summary>
	public GameObject ThePlayerHUD;
	public GameObject MusicManagerObj;
	public GameObject VOManagerObj;
	public GameObject IAPHandlerObj;
	
	/// <summary>
	/// Turned on by StartTimer and off by ResetGame; while it is off, FixedUpdate leaves
	/// CurGameTime alone.
	/// </summary>
	public bool GameTimerEnabled = false;
	/// <summary>
	/// Countdown length in seconds; StartTimer copies it into CurGameTime at the start of each
	/// level.
	/// </summary>
	public float GameTimeMax = 300; //5 minutes
	
    /// <summary>
    /// Seconds left in the level; FixedUpdate lowers it by one per tick, and RevivePlayer and
    /// AddTime raise it.
    /// </summary>
    private float CurGameTime = 0;
	/// <summary>
	/// Time.time of the last once-a-second tick in FixedUpdate.
	/// </summary>
	private float GameTimer = 0;
	
	//SpecificPlayerObjects
	private GameObject CurrentPlayerSkin;
	/// <summary>
	/// Prefabs loaded from the equipped names and handed to the spawned player in
	/// PlaceMainPlayerOnCurWorld.
	/// </summary>
	private GameObject CurrentPlayerMelee;
	private GameObject CurrentPlayerGun;
	
	//Textures of the 'current' screen
	private Texture CurrentMainScreen;
    private Texture CurrentPauseScreen;
    private Texture CurrentEndScreen;
	
	//World specific Goals
	private string MainGoalBasePath;
	/// <summary>
	/// Only index 0 is read by InitPlanetGoals, so the array needs at least one entry.
	/// </summary>
	private string[] MainGoal;
	
	private string SideGoalsBasePath;
	/// <summary>
	/// InitPlanetGoals reads indexes 0 and 1, so the array needs at least two entries.
	/// </summary>
	private string[] SideGoals;
	
	//The Player's Achieved Stats
	private GUIText TimerHUD;
	
	//Temporary value to see if the timer has been incremented, as the timer is checked multiple times within the same second
	private int prevCountTime = -1;
	
	//Music
	private MusicManager TheMusicManager;
	private VoiceOver TheVOManager;
	private string VOPath;
	
	//Diags
	private GameObject buyCoinDiag;
	private GameObject needCoinDiag;
	/// <summary>
	/// Shared by both coin dialogs; it is set while a slide tween runs and cleared by EndDiagAni
	/// when iTween's oncomplete fires, so only one dialog moves at a time.
	/// </summary>
	private bool isDiagAnimating = false;
	
	//Banners
	private ArrayList BannerQueue = new ArrayList();
	
	#region GameMaster Setup
	
	//This should be mostly for Singleton things
    public virtual void Awake()
    {
        // Keeps this object and its references to the spawned managers alive through every
        // Application.LoadLevel call.
        DontDestroyOnLoad(this.gameObject);
    }

    public virtual void Start()
    {
        // Defaults, the audio setting and saved progress come first, so the equipped item names
        // and the stats are in place before the player character is loaded.
        GameData.SetDefaultPlayerStats();
		GameData.SetAudio(PlayerPrefsZALNOLIA.getInt("GameAudio"));
		GameData.LoadPlayerProgress();
		
		this.LoadPlayerCharacter();
        this.LoadMusicManager();
        this.LoadVOManager();
		
		// A value of -1 means no level has been completed yet in this run.
		PlayerPrefsZALNOLIA.setInt("LastLevelCompleted", -1);
		
		this.LoadIAPHandler();
		
		AchievementTracker.StartAchievementTracker();

        FlurryAndroid.onStartSession(GameData.AndroidFlurryKey,false,false,false);
    }
	public virtual void RestartApp()
	{
		//Android Progress Spinner Item
		NativeDialogs.Instance.HideProgressDialog();
		
		// Tears down every object that outlives scene loads before the "Start" scene is loaded,
		// then removes this controller itself.
		Destroy(GameObject.FindWithTag("IAP"));
        Destroy(GameObject.FindWithTag("Music"));
        Destroy(GameObject.FindWithTag("VoiceOver"));
        Destroy(GameObject.Find("DebugGameData"));
        Destroy(GameObject.Find("NativeDialogs"));
		Application.LoadLevel("Start");
        Destroy(this.gameObject);
	}
	
    public virtual void FixedUpdate()
    {
        // Runs at most once per elapsed second; for example, ticks at 10.0 and 11.02 are followed
        // by the next one just after 12.02.
        if (Time.time > GameTimer + 1)
        {
            GameTimer = Time.time;

            this.CheckShouldShowBanner();
			
			int Audio = PlayerPrefsZALNOLIA.getInt("GameAudio");
			
			// A stored audio setting of 0 pauses the listener. The same value, cast to float,
			// becomes the volume, so 1 plays at full volume.
			AudioListener.pause = Audio == 0 ? (true) : (false);
			AudioListener.volume = (float)Audio;
			
			// The countdown stops once the game is stopped, so pausing, game over and winning all
			// freeze the clock.
			if(GameTimerEnabled && !GameData.GetIsGameStopped()){
				CurGameTime--;
				
				// The float is cast to int before display; it always holds whole seconds because
				// it only changes by whole amounts.
				CheckTimer((int)CurGameTime);
			}
        }
    }
	
	public virtual void CheckTimer(int time)
	{
		//Timer Stuff
        int seconds = time % 60;
        // Example: 299 gives minutes 4 and seconds 59, shown as "04:59"; 65 gives "01:05".
        int minutes = time / 60;

        string textTime = string.Format("{0:00}:{1:00}", minutes, seconds);
        TimerHUD.text = textTime;

        //if 30 seconds left turn it red
        if (time <= 30) GameObject.FindWithTag("HUD").SendMessage("MakeTimeRed");
        else GameObject.FindWithTag("HUD").SendMessage("MakeTimeWhite");
		
		// Plays this object's own audio source on every tick once ten seconds or fewer remain.
		if(time <= 10) audio.Play();
		
        // When the clock reaches zero, ShowTimeUpGameOver stops the game, so FixedUpdate stops
        // counting and this is not reached again.
        if (time <= 0)
        {
            this.ShowTimeUpGameOver();
        }
	}
	
	public virtual void ShowTimeUpGameOver()
    {
        // The stopped check makes repeat calls do nothing, so the game-over screen and music start
        // only once.
        if (!GameData.GetIsGameStopped())
        {
            GameObject.FindWithTag("HUD").SendMessage("ShowGameOverTimeUp");
            GameData.SetIsGameOver(true);
            this.StopGame();
            // Plays the game-over clip once, in place of the world music.
            this.TheMusicManager.PlayOnce((AudioClip)Resources.Load(GameData.GetGameOverMusic()));
            GameObject tut = GameObject.FindWithTag("Tutorial");
            if (tut != null) tut.SetActive(false);
        }
    }

    public virtual void ShowDeathGameOver()
    {
        // Same guard and sequence as the time-up path; only the HUD message differs.
        if (!GameData.GetIsGameStopped())
        {
			GameObject.FindWithTag("HUD").SendMessage("ShowGameOverDeath");
			GameData.SetIsGameOver(true);
			this.StopGame();
			this.TheMusicManager.PlayOnce((AudioClip)Resources.Load(GameData.GetGameOverMusic()));
            GameObject tut = GameObject.FindWithTag("Tutorial");
            if (tut != null) tut.SetActive(false);
        }
    }
	
	public virtual void GameWin(){ StartCoroutine(GameWin(0)); }
	
	public virtual IEnumerator GameWin(int _delay){
		// Both flags are set before the delay, so the countdown and other stopped checks halt at
		// once, even though the win screen appears only after _delay seconds.
		GameData.SetIsGameOver(true);
        GameData.SetIsGameStopped(true);
			
		yield return new WaitForSeconds(_delay);

		GameObject.FindWithTag("HUD").SendMessage("ShowGameOverWin");
	}
	
	#endregion GameMaster Setup
	
		// Game Reset
		public virtual void RestartLevel()
        {
            // Clears timer, dialogs and goal state, then rebuilds the goals from the stored paths
            // and reloads the current level scene.
            this.ResetGame();
            this.InitPlanetGoals();
            this.LoadPlanet();
        }

        public virtual void ResetGame()
        {
			// Any open coin dialog is slid out first; each hide coroutine does nothing if its
			// dialog is absent.
			StartCoroutine(HideNeedCoinsDiag());
			StartCoroutine(HideBuyCoinDiag());
			
			GameTimerEnabled = false;
            GameData.Reset();
            // Restores normal time in case a pause had set the time scale to zero.
            Time.timeScale = 1;
            prevCountTime = -1;
            GoalTracker.Reset();
        }

        public virtual void StopGame()
        {
            GameData.SetIsGameStopped(true);
        }
        public virtual void ResumeGame()
        {
            // A game that is over stays stopped; the revive clears both flags itself.
            if (!GameData.GetIsGameOver()) GameData.SetIsGameStopped(false);
        }
		
		//Tween Methods
		/* Dialog and Diag Tween Methods */
		public virtual void EndDiagAni()
		{
			// Named as the iTween "oncomplete" callback, with this object as its target, in every
			// dialog tween.
			isDiagAnimating = false;
		}
        
		public virtual void ShowNeedCoinsDiag()
		{	
			// When a tween is already running, the call is passed to the hide coroutine instead,
			// and that coroutine acts only once the flag has been cleared.
			if(!isDiagAnimating){
				isDiagAnimating = true;
				
				GameObject.FindWithTag("HUD").SendMessage("HideGameOverBtns", 0);
				
				// Spawned at x = -1 and slid to x = 0 over one second; the hide tween moves it
				// back to -1.
				needCoinDiag = (GameObject)Instantiate( (GameObject)Resources.Load("Prefabs/GUI/NeedCoinsDiag"), new Vector3( -1 , 0 , 0) , Quaternion.identity );
				
				Hashtable MoveInAni = new Hashtable();
				MoveInAni.Add("time", 1);
				MoveInAni.Add("x", 0);
				MoveInAni.Add("easetype", "easeOutExpo");
				MoveInAni.Add("oncomplete", "EndDiagAni");
				MoveInAni.Add("oncompletetarget", this.gameObject);
				
				iTween testTween = (iTween)needCoinDiag.GetComponent( typeof(iTween) );
				// Removes any iTween component left on the new object before the move-in starts.
				if(testTween != null) Destroy(testTween);
				iTween.MoveTo(needCoinDiag, MoveInAni);
			}
			else{
				StartCoroutine(HideNeedCoinsDiag());
			}
        }
		
		public virtual IEnumerator HideNeedCoinsDiag()
		{
			// A dialog is hidden only when it exists and no other tween is running.
			if(needCoinDiag != null && !isDiagAnimating){
	
				isDiagAnimating = true;
				
				GameObject.FindWithTag("HUD").SendMessage("ShowGameOverBtns", 0);
				
				Hashtable OutAni = new Hashtable();
				OutAni.Add("time", 1);
				OutAni.Add("x", -1);
				OutAni.Add("easetype", "easeOutExpo");
				OutAni.Add("oncomplete", "EndDiagAni");
				OutAni.Add("oncompletetarget", this.gameObject);
				
				//Clear the MoveIn and load the OutBound
				iTween tween = (iTween)needCoinDiag.GetComponent( typeof(iTween) );
				if(tween != null) Destroy(tween);
				iTween.MoveTo(needCoinDiag, OutAni);
				
				// Waits as long as the one-second slide-out tween, then destroys the dialog.
				yield return new WaitForSeconds(1);
				Destroy(this.needCoinDiag);
			}
		}

        public virtual void ShowBuyCoinDiag()
		{
			if(!isDiagAnimating){
				// Started before the flag is set: StartCoroutine runs the hide up to its first
				// yield at once, so the hide still passes its own guard and begins sliding the
				// need-coins dialog out.
				StartCoroutine(HideNeedCoinsDiag());
				
				isDiagAnimating = true;
				
				GameObject.FindWithTag("HUD").SendMessage("HideGameOverBtns", 0);
				
				buyCoinDiag = (GameObject)Instantiate( (GameObject)Resources.Load("Prefabs/GUI/BuyCoinDiag"), new Vector3( -1 , 0 , 0) , Quaternion.identity );
				
				Hashtable MoveInAni = new Hashtable();
				MoveInAni.Add("time", 1);
				MoveInAni.Add("x", 0);
				MoveInAni.Add("easetype", "easeOutExpo");
				MoveInAni.Add("oncomplete", "EndDiagAni");
				MoveInAni.Add("oncompletetarget", this.gameObject);
				
				iTween testTween = (iTween)buyCoinDiag.GetComponent( typeof(iTween) );
				if(testTween != null) Destroy(testTween);
				iTween.MoveTo(buyCoinDiag, MoveInAni);
			}
			else{
				StartCoroutine(HideBuyCoinDiag());
			}
        }
		
		public virtual IEnumerator HideBuyCoinDiag()
		{
			// Same slide-out and destroy sequence as HideNeedCoinsDiag, applied to the buy-coins
			// dialog.
			if(buyCoinDiag != null && !isDiagAnimating){
	
				isDiagAnimating = true;
				
				GameObject.FindWithTag("HUD").SendMessage("ShowGameOverBtns", 0);
				
				Hashtable OutAni = new Hashtable();
				OutAni.Add("time", 1);
				OutAni.Add("x", -1);
				OutAni.Add("easetype", "easeOutExpo");
				OutAni.Add("oncomplete", "EndDiagAni");
				OutAni.Add("oncompletetarget", this.gameObject);
				
				//Clear the MoveIn and load the OutBound
				iTween tween = (iTween)buyCoinDiag.GetComponent( typeof(iTween) );
				if(tween != null) Destroy(tween);
				iTween.MoveTo(buyCoinDiag, OutAni);
				
				yield return new WaitForSeconds(1);
				Destroy(this.buyCoinDiag);
			}
		}

        public virtual bool RevivePlayer(int cost, int addedTime)
        {
            int playerCoins = GameData.GetCurrentPlayerOverallCoins();

            // A cost of 0 always revives. Otherwise the coins must cover the cost; for example, 40
            // coins against a cost of 50 opens the IAP popup and returns false.
            if (cost == 0 || playerCoins >= cost)
            {
				GameData.RemoveCoins(cost);
                GameObject.FindWithTag("HUD").SendMessage("Reset");
                GameObject.FindWithTag("Player").SendMessage("Revive");
                GameData.SetIsGameOver(false);
                GameData.SetIsGameStopped(false);
                // Adds the bought seconds to the time left; if the timer had run to 0, an
                // addedTime of 30 resumes the countdown at 30.
                CurGameTime += addedTime;

                // Restarts the world intro and loop, because game over had switched to the
                // one-shot game-over clip.
                StartWorldMusic();
                return true;
            }

            else
            {
                GameObject.FindWithTag("IAP").SendMessage("NeedCoinsPopup", cost);
                return false;
            }
        }
		
		public virtual void AddTime(int time)
		{
			CurGameTime += time;
		}

        #region Goal Tracking

        public virtual void CalculateGoalsAndAwards()
        {
            Array allGoalsComplete = GoalTracker.GetCompleteGoals();
            Array allGoalsNotComplete = GoalTracker.GetNonCompleteGoals();

            int currentCoin = GameData.GetCurrentPlayerOverallCoins();
            int currentPoints = GameData.GetCurrentPlayerOverallPoints();
            int currentPlanet = GameData.GetCurrentSelectedWorld();


            if (allGoalsComplete.length > 0)
            {
                foreach (Goal goal in allGoalsComplete)
                {
                    // Each goal's result is saved under its GoalRefName as 1 or 0, and the level
                    // count below adds these values up.
                    PlayerPrefsZALNOLIA.setInt(goal.GoalRefName, 1);
                    currentCoin += goal.RewardCoins;
                    // Completed goal rewards raise both coins and points by the same amount.
                    currentPoints += goal.RewardCoins;
                }
            }

            if (allGoalsNotComplete.length > 0)
            {
                foreach (Goal goal in allGoalsNotComplete)
                {
                    PlayerPrefsZALNOLIA.setInt(goal.GoalRefName, 0);
                }
            }
			
            // When exactly three goals are complete, an "_AllComplete" flag is saved under the
            // first active main goal's name.
            if (allGoalsComplete.length == 3) {
                Goal[] tempGoals = GoalTracker.GetCurActiveMainGoals();
				
			    PlayerPrefsZALNOLIA.setInt( tempGoals[0].GoalRefName + "_AllComplete", 1);
            }

            // Example: 2 Carney and 3 Native give 2*25 + 3*15 = 95, which is added to both coins
            // and points.
            int bonusCoin = (GoalTracker.GetTrackedObject("Carney").amount * 25) + (GoalTracker.GetTrackedObject("Native").amount * 15);
            currentCoin += bonusCoin;
            currentPoints += bonusCoin;

            GameData.SetCurrentPlayerOverallCoins(currentCoin);
            GameData.SetCurrentPlayerOverallPoints(currentPoints);
            
            //World (or planet) specific achievements set here, will go to next level update world count
            int completedLevels = 0;
            // Counts levels 1 to 10 of the current world whose main goal key holds 1; that count
            // feeds that world's achievement set.
            for (int i = 1; i <= 10; i++)
            {
                string key = "Goal_Main_" + GameData.Planets[currentPlanet].WorldName + "_level" + i;
                int comp = PlayerPrefsZALNOLIA.getInt(key);
                completedLevels += comp;
            }

            // Only worlds 0, 1 and 2 map to an achievement set; any other index records none.
            if (currentPlanet == 0) AchievementTracker.TrackAchievementSet("Johnny Law", completedLevels);
            else if (currentPlanet == 1) AchievementTracker.TrackAchievementSet("Major Miner", completedLevels);
            else if (currentPlanet == 2) AchievementTracker.TrackAchievementSet("Senor Grave", completedLevels);

            GameData.SavePlayerProgress();
        }
        #endregion Goal Tracking

        #region Loading Points

        #region Loader Methods

        private void LoadPlayerCharacter()
        {
            // Prefab names come from the saved equipped items, under fixed Resources folders. The
            // Set methods below take full paths instead.
            CurrentPlayerSkin = (GameObject)Resources.Load("Prefabs/Skins/" + PlayerPrefsZALNOLIA.getString("EquippedSkin"));
            CurrentPlayerMelee = (GameObject)Resources.Load("Prefabs/Weapons/Melee/" + PlayerPrefsZALNOLIA.getString("EquippedMelee"));
            CurrentPlayerGun = (GameObject)Resources.Load("Prefabs/Weapons/Projectile/" + PlayerPrefsZALNOLIA.getString("EquippedProjectile"));
        }

        #endregion Loader Methods

        #region Goal Setup

        public virtual void SetupPlanetGoals(string _MainGoalBasePath, string[] _MainGoal, string _SideGoalsBasePath, string[] _SideGoals)
        {
            MainGoalBasePath = _MainGoalBasePath;
            MainGoal = _MainGoal;

            SideGoalsBasePath = _SideGoalsBasePath;
            SideGoals = _SideGoals;
        }

        /// <summary>
        /// Clears the goal tracker, then builds it from one main goal and two side goals, each
        /// loaded from a base path plus a name.
        /// </summary>
        public virtual void InitPlanetGoals()
        {
            GoalTracker.Reset();
            //Set Main Goal
            GameObject mainGoal0 = (GameObject)Resources.Load(MainGoalBasePath + MainGoal[0]);

            //Setup SideGoals
            GameObject goal0 = (GameObject)Resources.Load(SideGoalsBasePath + SideGoals[0]);
            GameObject goal1 = (GameObject)Resources.Load(SideGoalsBasePath + SideGoals[1]);

            GameObject[] tmpMainGoalsObjs = { mainGoal0 };
            GameObject[] goalObjs = { goal0, goal1 };

            //Initialize MainGoals
            GoalTracker.SetupMainGoals(tmpMainGoalsObjs);

            //Initialize SideGoals
            GoalTracker.SetupSideGoals(goalObjs);
        }

        #endregion Goal Setup

        #region Level Loaders

        public virtual void LoadPlanet()
        {
            // Goals are rebuilt on every call, so RestartLevel builds them twice.
            this.InitPlanetGoals();

            //Retrieve the PlanetID
            var world = GameData.GetCurrentSelectedWorld();
            var level = GameData.GetCurrentSelectedLevel();
            // The selected world and level index into the planet table to get the build scene
            // number.
            var sceneNum = GameData.Planets[world].LevelSceneNumbers[level];

            Application.LoadLevel(sceneNum);
        }

        public virtual void LoadPlanet(string world)
        {
            int index = 0;
            // Linear search by WorldName. The position of the first match becomes the selected
            // world; with no match, nothing is selected or loaded.
            foreach (Planet pl in GameData.Planets)
            {
                if (pl.WorldName == world)
                {
                    GameData.SetCurrentSelectedWorld(index);
                    var level = GameData.GetCurrentSelectedLevel();
                    Application.LoadLevel(pl.LevelSceneNumbers[level]);
                    break;
                }
                index++;
            }
        }

        #endregion Level Loaders

        #region AfterLevelLoaded

        public virtual void OnLevelWasLoaded(int sceneNum)
        {
            // The loading screen goes back to the menu when asked (end screen), else on to the selected level.
            if (Application.loadedLevelName == "LoadingScreen")
            {
                // The flag is reset before the menu loads, so the next pass through the loading
                // screen goes to a level.
                if (PlayerPrefsZALNOLIA.getInt("ReturnToMenu") == 1)
                {
                    PlayerPrefsZALNOLIA.setInt("ReturnToMenu", 0);
                    Application.LoadLevel("MainMenu");
                }
                else this.LoadPlanet();
            }
            // A scene is treated as a level when any planet's scene number at the selected level
            // index matches it, and StartPlanet runs for the first such planet.
            foreach (Planet pl in GameData.Planets)
            {
                var level = GameData.GetCurrentSelectedLevel();
                if (pl.LevelSceneNumbers[level] == sceneNum)
                {
                    StartCoroutine(this.StartPlanet());
                    break;
                }
            }
        }

        public virtual IEnumerator StartPlanet()
        {
            // The HUD must exist before StartTimer, because StartTimer finds it by tag.
            PlacePlayerHUD();
            PlaceMainPlayerOnCurWorld();

            StartWorldMusic();
            StartTimer();

            // Goals start half a second after placement.
            yield return new WaitForSeconds(0.5f);
            GoalTracker.InitiateGoals();

            // Indexes are shown from 1; world 0, level 2 logs "World 1 Level 3 Start".
            FlurryAndroid.logEvent("World " + (GameData.GetCurrentSelectedWorld() + 1) + " Level " + (GameData.GetCurrentSelectedLevel() + 1) + " Start", false);
        }
        public virtual void StartWorldMusic()
        {
            var world = GameData.GetCurrentSelectedWorld();
            this.TheMusicManager.SetMusic(
                (AudioClip)Resources.Load(GameData.Planets[world].WorldMusicIntroPath),
                (AudioClip)Resources.Load(GameData.Planets[world].WorldMusicLoopPath)
            		);
            this.TheMusicManager.StartMusic();
        }

        public virtual void PlacePlayerHUD()
        {
            //Instantiate the HUDs
            Instantiate(ThePlayerHUD, Vector3.zero, Quaternion.identity);
        }

        public virtual void StartTimer()
        {
            //The Timer
            TimerHUD = ((PlayerHUD)GameObject.FindWithTag("HUD").GetComponent(typeof(PlayerHUD))).timer;

            // Resetting GameTimer to now means the first decrement comes about a second after the
            // level starts.
            CurGameTime = GameTimeMax;
            GameTimer = Time.time;
            GameTimerEnabled = true;
        }

        #endregion AfterLevelLoaded

        #endregion Loading Points

        #region Music Managers

        private void LoadMusicManager()
        {
            // Spawned once from Start; RestartApp later finds these managers by tag to destroy
            // them.
            GameObject mMan = (GameObject)Instantiate(MusicManagerObj, Vector3.zero, Quaternion.identity);
            this.TheMusicManager = (MusicManager)mMan.GetComponent(typeof(MusicManager));
        }

        private void LoadVOManager()
        {
            GameObject vMan = (GameObject)Instantiate(VOManagerObj, Vector3.zero, Quaternion.identity);
            this.TheVOManager = (VoiceOver)vMan.GetComponent(typeof(VoiceOver));
        }
		
		public virtual void SetVOPath(string newPath)
		{
			VOPath = newPath;
		}
		
		public virtual string GetVOPath()
		{
			return VOPath;
		}

        #endregion Music Managers

        #region GameObject Related

        private void LoadIAPHandler()
        {
            Instantiate(IAPHandlerObj, Vector3.zero, Quaternion.identity);
        }

        public virtual void PlaceMainPlayerOnCurWorld()
        {
            GameObject PlayerStart = GameObject.FindWithTag("Player Start");
            // The scene must contain an object tagged "Player Start"; the player spawns at its
            // position and rotation.
            GameObject thePlayer = (GameObject)Instantiate(MainPlayerObject, PlayerStart.transform.position, PlayerStart.transform.rotation);
            Component chrClass = thePlayer.GetComponent("CharacterClass");
            // The prefabs are handed over by SendMessage to the component named "CharacterClass".
            chrClass.SendMessage("SetSkinObject", CurrentPlayerSkin);
            chrClass.SendMessage("SetGunObject", CurrentPlayerGun);
            chrClass.SendMessage("SetMeleeObject", CurrentPlayerMelee);
        }

        #endregion GameObject Related

        #region Utility Methods

        //Setters/Getters
        public virtual void SetPlayerGun(string gun)
        {
            // The argument is a full Resources path, unlike LoadPlayerCharacter, which adds the
            // folder itself.
            CurrentPlayerGun = (GameObject)Resources.Load(gun);
        }

        public virtual void SetPlayerMelee(string melee)
        {
            CurrentPlayerMelee = (GameObject)Resources.Load(melee);
        }

        public virtual void SetPlayerSkin(string skin)
        {
            CurrentPlayerSkin = (GameObject)Resources.Load(skin);
        }

        public virtual void SetCurrentMainScreen(Texture _tex)
        {
            this.CurrentMainScreen = _tex;
        }
        public virtual Texture GetCurrentMainScreen()
        {
            return CurrentMainScreen;
        }

        public virtual void SetCurrentEndScreen(Texture _tex)
        {
            this.CurrentEndScreen = _tex;
        }
        public virtual Texture GetCurrentEndScreen()
        {
            return CurrentEndScreen;
        }

        public virtual void SetCurrentPauseScreen(Texture _tex)
        {
            this.CurrentPauseScreen = _tex;
        }
        public virtual Texture GetCurrentPauseScreen()
        {
            return CurrentPauseScreen;
        }

        #endregion Utility Methods
		
	#region Banner
	
	public virtual void QueueBanner(GameObject banner)
	{
		// Destroyed banners are removed before the new one is added, so stale entries don't pile
		// up.
		CleanQueue();
		BannerQueue.Add(banner.gameObject);
	}
	
	public virtual void CleanQueue()
	{
		for(var i = 0; i < BannerQueue.Count; i++)
			if((GameObject)BannerQueue[i] == null){ BannerQueue.RemoveAt(i); i--; }
	}
	
	private void CheckShouldShowBanner()
	{
		CleanQueue();
		// The front banner's ShowBanner coroutine starts on each tick. The banner stays queued
		// until its object is destroyed; then CleanQueue drops it and the next banner moves to the
		// front.
		if(BannerQueue.Count > 0){
			GameObject b = (GameObject)BannerQueue[0];
			TitleBarPopup banner = (TitleBarPopup)	b.GetComponent(typeof( TitleBarPopup ));
			StartCoroutine( banner.ShowBanner() );
		}
	}
	#endregion Banner
}

using UnityEngine;

[System.Serializable]
public class LevelSelectionBtn : TouchGUIObject {
		
	public int WorldToLoad = -1;
	public int LevelToLoad = -1;
	
		//-- Activation Stuff
	public bool isActive;
	
	public Texture2D activeIcon;
	public Texture2D lockedIcon;
	public Texture2D newIcon;
	
	//-- Stars
	public GameObject TopStar;
	public GameObject Diamond;
	public GameObject LeftStar;
	public GameObject RightStar;
	public string ActivationGoal = "null";
	
	public string MainGoalBasePath = "Goals/";
	private string[] MainGoal;
	
	public string SideGoalsBasePath = "Goals/";
	private string[] SideGoals;
	
		//-- Prize Track Stuff
	public GameObject PrizePath;
	
		//-- Objective Screen Stuff
	public string BasePath = "Textures/ObjectiveScreens/";
	public string MainScreen = "main-screen/Western/1-01";
	public string PauseScreen = "pause-screen/Western/1-01";
	public string EndScreen = "end-screen/Western/1-01";
	
		//-- VO Clip
	public string VOBasePath = "Audio/VOs/Western/";
	public string VOPath = "Wild West - 1";

	//-- Private variables 
	private MenuNavigator TheMenuNavigator;
	private GameMaster TheGameMaster;
	
	//CONSTRUCTOR: LevelSelectionBtn.cs
	public LevelSelectionBtn(){

	}
	
	// Use this for initialization
	public override void Start () {
		GameObject GameMasterTxt = GameObject.FindWithTag("Game Master");
		if(GameMasterTxt != null)
			TheGameMaster = (GameMaster)GameMasterTxt.GetComponent(typeof(GameMaster));
		GameObject MenuNavigatorTxt = GameObject.FindWithTag("MenuNavigator");
		if(MenuNavigatorTxt != null)
			TheMenuNavigator = (MenuNavigator)MenuNavigatorTxt.GetComponent(typeof(MenuNavigator));
		
		// Level numbers are zero-based here but one-based in the key, e.g. world "Western",
		// LevelToLoad 0 gives "Goal_Main_Western_level1". WorldToLoad must be set first, since -1
		// would be out of range.
		string mainGoalStr = "Goal_Main_"+GameData.Planets[WorldToLoad].WorldName+"_level"+(LevelToLoad+1);
		MainGoal = new string[]{mainGoalStr};
		// The side goal keys add a suffix to the main key, e.g. "Goal_Main_Western_level1_Goal1"
		// and "_Goal2".
		SideGoals = new string[]{mainGoalStr+"_Goal1",mainGoalStr+"_Goal2"};
		
		// Stars are hidden first so that SetupStars only has to turn on the ones earned.
		ResetStars();
		// CheckActivation must run before SetupStars, because SetupStars reads the isActive flag
		// it sets.
		CheckActivation();
		SetupStars();

	}
	
	//Function: ResetStars
	private void ResetStars(){
		TopStar.SetActive(false);
		LeftStar.SetActive(false);
		RightStar.SetActive(false);		
		Diamond.SetActive(false);
	}
	
	//Function: CheckActivation
	private void CheckActivation(){
		// "null", or an empty string, means no unlock rule, so the button keeps the isActive value
		// set in the inspector.
		if(ActivationGoal != string.Empty && ActivationGoal != "null"){
			// The button unlocks when the prerequisite goal is done or that goal's "_AllComplete"
			// flag is set.
			if(PlayerPrefsZALNOLIA.getInt(ActivationGoal) == 1 || PlayerPrefsZALNOLIA.getInt(ActivationGoal+"_AllComplete") == 1) // check if the level this levelbtn is dependent on is complete OR check if previous two stars is achieved
				isActive = true;
		}
		
		if(isActive){
			// A level the player has already beaten shows the active icon, and an unlocked but
			// unplayed one shows the new icon.
			if(PlayerPrefsZALNOLIA.getInt(MainGoal[0]) == 1 || PlayerPrefsZALNOLIA.getInt(MainGoal[0]+"_AllComplete") == 1)
				guiTexture.texture = activeIcon;
			else
				guiTexture.texture = newIcon;
		}else{
			guiTexture.texture = lockedIcon;
		}
	}
	
	//Function: SetupStars
	private void SetupStars(){
		if(isActive){
			// "_AllComplete" lights all three stars and the diamond, and adds one point to the
			// prize track. Partial progress adds nothing.
			if(PlayerPrefsZALNOLIA.getInt(MainGoal[0]+"_AllComplete") == 1){
				TopStar.SetActive(true);
				LeftStar.SetActive(true);
				RightStar.SetActive(true);		
				Diamond.SetActive(true);
				PrizePath.SendMessage("AddPoint");
			}else{
				if(PlayerPrefsZALNOLIA.getInt(MainGoal[0]) == 1) //Completed Ring 1/3
					TopStar.SetActive(true);
				if(PlayerPrefsZALNOLIA.getInt(SideGoals[0]) == 1) //Completed Ring 2/3
					LeftStar.SetActive(true);
				if(PlayerPrefsZALNOLIA.getInt(SideGoals[1]) == 1) //Completed Ring 3/3
					RightStar.SetActive(true);
			}
		}
	}
	
	public override void Tapped(){
		// Taps on locked buttons are ignored, and they also skip base.Tapped.
		if(isActive){
		base.Tapped(); //need this to access GUIStatus variable
		//Store the level this button loads
		//-->if no LevelToLoad number is assign, something is wrong
			if(LevelToLoad != -1){
				// A -1 index is logged and the previous selection is kept, but loading still goes
				// on.
				GameData.SetCurrentSelectedLevel(LevelToLoad); //-- Set prefs 
			}else{
				Debug.LogError("Level Number not set properly: "+LevelToLoad);
			} //-- Send an error message
		//Store the world this button loads
			if(WorldToLoad != -1){
				GameData.SetCurrentSelectedWorld(WorldToLoad); //-- Set prefs 
			}else{
				Debug.LogError("World Number not set properly: "+WorldToLoad);
			} //-- Send an error message
			
		//-- Setup LevelStar Goals
		TheGameMaster.SetupPlanetGoals(MainGoalBasePath,MainGoal,SideGoalsBasePath,SideGoals);
		
		//-- Load Objective Stuffs
		TheGameMaster.SetCurrentMainScreen((Texture)Resources.Load(BasePath+MainScreen));
		TheGameMaster.SetCurrentEndScreen((Texture)Resources.Load(BasePath+EndScreen));
		TheGameMaster.SetCurrentPauseScreen((Texture)Resources.Load(BasePath+PauseScreen));
		
		//-- Load VO
		TheGameMaster.SetVOPath(VOBasePath+VOPath);
		
		//-- Load the Start Level Page
		TheMenuNavigator.ShowStartLevel();
		}
	}
}

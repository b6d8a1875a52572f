using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Start screen -> main game
/// </summary>
[System.Serializable]
public class StartLevelLetsGoBtn  : TouchGUIObject
{
	private MenuNavigator theMenuNavigator;
	
	public GameObject TopStar;
	public GameObject LeftStar;
	public GameObject RightStar;
	
	//copied from LightSwitch - need a master class that stores this / parsed data when a level loads.. and save the InitMainGoals
	//so this is fetched ONLY when a level loads	
	private Goal[] CurActiveSideGoals;
	private Goal[] CurActiveMainGoals;
	
	public override void Tapped()
	{
		base.Tapped();
		
		// Assumes Awake found the navigator; otherwise this line throws.
		StartCoroutine(theMenuNavigator.ShowLoadingScreen());
	}
	
	/// <summary>
	/// The lookup runs in Awake so the navigator is already set before any other script's Start
	/// calls into this button.
	/// </summary>
	public virtual void Awake()
	{
		//we need this menu on Start() but it's not loaded yet.. so load it earlier so it's ready:
		GameObject menuObj = GameObject.FindWithTag("MenuNavigator");
		
		if(menuObj != null)
		{
			theMenuNavigator = (MenuNavigator) menuObj.GetComponent(typeof(MenuNavigator));
		}
	}
	
	public virtual void SetupStars()
	{
		// When the "_AllComplete" flag is set, all three stars show whatever the single goal keys
		// say.
		bool allComplete = false;
			
		//convert priorityLvl to world,level for accurate key identification
		string thePrefKey0 = "Goal_Main_" + GameData.Planets[GameData.GetCurrentSelectedWorld()].WorldName + "_level" + ( GameData.GetCurrentSelectedLevel() + 1 );
		
		///check for all complete
		if(PlayerPrefsZALNOLIA.getInt(thePrefKey0 + "_AllComplete") == 1){	
			allComplete = true;
		}
		
		//top
		if(PlayerPrefsZALNOLIA.getInt(thePrefKey0) == 1 || allComplete ){	
			TopStar.SetActive(true);
			
			//display stars with extra delay				
			iTween.FadeFrom(TopStar, iTween.Hash("amount", 0, "time", 0.5f, "delay", 1));
		}
		else{
			// Each star is switched off explicitly, because this object is reused and would
			// otherwise keep the previous level's stars.
			TopStar.SetActive(false);
		}
			
		//side
		if(PlayerPrefsZALNOLIA.getInt(thePrefKey0 + "_Goal1") == 1 || allComplete ){
			LeftStar.SetActive(true);
			iTween.FadeFrom(LeftStar, iTween.Hash("amount", 0, "time", 0.5f, "delay", 1.1f));
		}					
		else{
			LeftStar.SetActive(false);
		}
		
		if(PlayerPrefsZALNOLIA.getInt(thePrefKey0 + "_Goal2") == 1 || allComplete ){
			RightStar.SetActive(true);
			iTween.FadeFrom(RightStar, iTween.Hash("amount", 0, "time", 0.5f, "delay", 1.2f));
		}
		else{
			RightStar.SetActive(false);
		}
		
		
	}
}

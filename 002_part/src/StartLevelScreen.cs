using UnityEngine;
using Prime31;
using prime31;

/// <summary>
/// Starter screen shows the level's mission objectives before starting the level
/// </summary>
[System.Serializable]
public class StartLevelScreen : MonoBehaviour
{
	public GUITexture MainObjectivesTexture;	//Sparkyz object
	public GameObject StartBtn;
	
	private float curGameTimeScale;
		
	//copied from LightSwitch - need a master class that stores this / parsed data when a level loads.. and save the InitMainGoals
	//so this is fetched ONLY when a level loads	
	private Goal[] CurActiveSideGoals;
	private Goal_MainGameGoal[] CurActiveMainGoals;
	
	//copied
	private GameMaster TheGameMaster;
	
	private VoiceOver VoiceOverObj;
	
	/// <summary>
	/// Setup majness on each level start. Load Sparkyz for each level.
	/// </summary>
	public virtual void UpdateData()
	{
		// The lookups are cached after the first success and repeated on later calls while still
		// missing.
		if(VoiceOverObj == null)
		{
			GameObject vo = GameObject.FindWithTag("VoiceOver");
			
			if(vo != null)
			{
				VoiceOverObj = (VoiceOver) vo.GetComponent(typeof(VoiceOver));
			}
			else{	
				Debug.Log("NO VOICEOVER FOUND");
			}
		}
		
		//load up majness
		if(TheGameMaster == null){
			GameObject masterObj = GameObject.FindWithTag("Game Master");
					
			if(masterObj != null)
			{
				TheGameMaster = (GameMaster) masterObj.GetComponent(typeof(GameMaster));
			}
		}
		
		// Throws if no object tagged "Game Master" was found, since TheGameMaster stays null.
		MainObjectivesTexture.texture = TheGameMaster.GetCurrentMainScreen();
		
		AudioClip theClip = (AudioClip) Resources.Load(TheGameMaster.GetVOPath());
		
		// If the clip at the returned path can't be loaded, a null clip is passed on; a missing
		// VoiceOver object throws here.
		VoiceOverObj.PlayVO(theClip);
		
		//call SetupStars() in StartLevelLetsGoBtn to check for stars on mission objectives
		StartBtn.SendMessage("SetupStars");
	}
}

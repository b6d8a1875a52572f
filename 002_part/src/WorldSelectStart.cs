/*
 * A world button that picks its icon from saved unlock flags. When tapped while unlocked, it saves
 * the selected world, opens level select and sets the world in GameData.
 */
using UnityEngine;

[System.Serializable]
public class WorldSelectStart : TouchGUIObject 
{
	public int WorldToLoad;
	public string PlanetRefName;
	public string ActivationGoal;
	public bool isUnlocked;
	
	public Texture Unlocked;
	public Texture Locked;
	
	MenuNavigator TheMenuNavigator;	//Reference to the Menu Navigation object should levels be unlocked based on other levels.
	
	GameMaster TheGameMaster;
	
	public WorldSelectStart()
	{
		WorldToLoad = -1;
		PlanetRefName = "null";
		ActivationGoal = "null";
	}
	
	public virtual void Start()
	{
		GameObject tempObj = GameObject.FindWithTag("MenuNavigator");
		if(tempObj != null)TheMenuNavigator = (MenuNavigator)tempObj.GetComponent(typeof(MenuNavigator));
		
		// Unlocked if the saved value for ActivationGoal is 1, or if the same key with
		// _AllComplete appended is 1. A true isUnlocked that was set beforehand stays true.
		if(PlayerPrefsZALNOLIA.getInt(ActivationGoal) == 1) isUnlocked = true;
		else if(PlayerPrefsZALNOLIA.getInt(ActivationGoal + "_AllComplete") == 1) isUnlocked = true;
		
		if(isUnlocked) this.guiTexture.texture = Unlocked;
		else this.guiTexture.texture = Locked;
	}
	
	public virtual void setPlanetToLoad(int _num)
	{
		WorldToLoad = _num;
	}

	public override void Tapped()
	{
		base.Tapped();
		if(isUnlocked)
		{
			// Stored before the -1 check below, so the saved value is written even when no world
			// number was set.
			PlayerPrefsZALNOLIA.setInt("WorldSelected", WorldToLoad);
			if(TheMenuNavigator != null) TheMenuNavigator.ShowLevelSelect();
			
			// -1 is the constructor default for WorldToLoad.
			if(WorldToLoad != -1)
			{	//Set the global level data.
				GameData.SetCurrentSelectedWorld(WorldToLoad);
			}
			else
			{
				Debug.LogError("World number not set properly: " + WorldToLoad);
			}
		}
	}
}

/*
 * On tap, opens the achievements view through AchievementTracker, only when GameData reports
 * internet reachability.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class GameCenterBtn : TouchGUIObject {
	
	public virtual void Start ()
	{
		
	}
	
	public override void Tapped ()
	{
		base.Tapped ();
		
		if(GameData.getInternetReachability())
			AchievementTracker.showAchievements();
	}
}

/*
 * Fills a side-by-side comparison of local and cloud save data: coin total, number of purchased
 * items and number of completed main goals. Local figures are computed once in Start from
 * PlayerPrefsZALNOLIA. Cloud figures are parsed from a JSON snapshot in slot 0, on start and then
 * about every two seconds, and only while signed in to Play Game Services.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CloudPopup : MonoBehaviour {
	public GUIText coinsLocalTextLocal;
	public GUIText purchasedItemsTextLocal;
	public GUIText levelsCompletedTextLocal;
	
	public GUIText coinsLocalTextCloud;
	public GUIText purchasedItemsTextCloud;
	public GUIText levelsCompletedTextCloud;
	private float StartTime;
	


	public virtual void Start ()
	{
		UpdateLocal();
		UpdateCloud();
		StartTime = Time.time;
	}
	
	public virtual void Update ()
	{
		// Time.time is scaled time, so this refresh stops while Time.timeScale is zero.
		if(Time.time > StartTime + 2)
		{
			StartTime = Time.time;
			UpdateCloud();
		}
	}
	
	public virtual void UpdateLocal ()
	{
		int playerCoins = GameData.GetCurrentPlayerOverallCoins();
		coinsLocalTextLocal.text = String.Format("{0:N0}", playerCoins);
		
		int purchasedItemTotal = 0;
		
		foreach(string itemID in GameData.PurchasableItemIDs)
		{
			// Only keys that exist and hold exactly 1 count as purchased.
			if(PlayerPrefsZALNOLIA.checkHas(itemID))
			{
				int PPVal = PlayerPrefsZALNOLIA.getInt(itemID);
				if(PPVal == 1)
					purchasedItemTotal++;
			}
		}
		
		purchasedItemsTextLocal.text = string.Empty + purchasedItemTotal;
		
		int completedGoalsTotal = 0;
		
		for (var i = 0; i < GameData.Planets.Length; i++)
		{
			// Checks ten main-goal levels per planet, with keys such as
			// Goal_Main_<WorldName>_level1 through _level10; three planets mean 30 keys.
			for(var j = 1; j <= 10; j++)
			{
				var PPKey = "Goal_Main_" + GameData.Planets[i].WorldName + "_level" + j;
				
				int PPVal = PlayerPrefsZALNOLIA.getInt(PPKey);
				if(PPVal == 1)
					completedGoalsTotal++;
			}	
		}
		
		levelsCompletedTextLocal.text = string.Empty + completedGoalsTotal;
	}
	
	public virtual void UpdateCloud ()
	{
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.loadCloudDataForKey(0, true);
			string cloudSave = PlayGameServices.stateDataForKey(0);
			
			SimpleJSON.JSONNode CloudVals = SimpleJSON.JSON.Parse(cloudSave);
			
			int playerCoins = 0;
			
			playerCoins = CloudVals["PlayerCoins"].AsInt;
			coinsLocalTextCloud.text = String.Format("{0:N0}", playerCoins);
			
			int purchasedItemTotal = 0;
			
			foreach(string itemID in GameData.PurchasableItemIDs)
			{
				// Missing JSON keys are skipped, so a cloud save without some items or goals
				// simply counts fewer.
				if(CloudVals[itemID] != null)
				{
					int PPVal = CloudVals[itemID].AsInt;
					if(PPVal == 1)
						purchasedItemTotal++;
				}
			}
			
			purchasedItemsTextCloud.text = string.Empty + purchasedItemTotal;
			
			int completedGoalsTotal = 0;
			
			for (var i = 0; i < GameData.Planets.Length; i++)
			{
				for(var j = 1; j <= 10; j++)
				{
					var PPKey = "Goal_Main_" + GameData.Planets[i].WorldName + "_level" + j;
					
					if(CloudVals[PPKey] != null)
					{
						int PPVal = CloudVals[PPKey].AsInt;
						if(PPVal == 1)
							completedGoalsTotal++;
					}
				}	
			}
			
			levelsCompletedTextCloud.text = string.Empty + completedGoalsTotal;
		}
		else
			Debug.Log("CLOUD NOT AVAILABLE");
	}
}

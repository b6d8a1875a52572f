/*
 * Refreshes the attached GUIText each frame with the player's overall coins, grouped, so 12345
 * shows as 12,345.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class TopMenuCoins : MonoBehaviour {
	
	
	public virtual void Update ()
	{
		int playerCoins = GameData.GetCurrentPlayerOverallCoins();
		guiText.text = String.Format("{0:N0}", playerCoins);
	}
	
}

/*
 * Revive button whose coin price depends on the selected world and on how many times it has been
 * used. A half-second poll in FixedUpdate looks up the current price and shows the matching
 * texture. A tap asks GameMaster to revive at that price, and on success it moves on to the next
 * price and records the revive.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
class RevivePrices
{
	public int[] prices;
	public RevivePrices(int[] _prices) { prices = _prices;}
}

[System.Serializable]
public class ReviveBtn : TouchGUIObject {
	
	public Texture texture200;
	public Texture texture500;
	public Texture texture1000;
	public Texture texture4000;
	
	private RevivePrices[] WorldRevivePrices;

	private int timesUsed;
	private int curPrice;
	private float CheckTimer;

	public virtual void Start ()
	{
		timesUsed = 0;
		
		// Rows are indexed by the selected world and columns by the use; in world 1, the second
		// use costs 4000.
		WorldRevivePrices = new RevivePrices[]{
			new RevivePrices(new int[3]{200, 500, 1000}),
			new RevivePrices(new int[3]{1000, 4000, 4000}),
			new RevivePrices(new int[3]{4000, 4000, 4000})
		};
	}


	public virtual void FixedUpdate ()
	{
		if(Time.time > CheckTimer + .5f)
		{
			CheckTimer = Time.time;
			curPrice = WorldRevivePrices[GameData.GetCurrentSelectedWorld()].prices[timesUsed];
	
			switch(curPrice)
			{
				case 200:
					guiTexture.texture = texture200;
					break;
				case 500:
					guiTexture.texture = texture500;
					break;
				case 1000:
					guiTexture.texture = texture1000;
					break;
				case 4000:
					guiTexture.texture = texture4000;
					break;
			}
		}
	}

	public override void Tapped ()
	{        
		base.Tapped();
		
		GameObject tempObj = GameObject.FindWithTag("Game Master");
		
		if(((GameMaster)tempObj.GetComponent(typeof(GameMaster))).RevivePlayer(curPrice, 60))
        {
            timesUsed++;
            // Caps the index at 2 so that later uses keep the third price; a fourth revive in
            // world 0 still costs 1000.
            timesUsed = (timesUsed <= 2) ? timesUsed : 2;
            
            int timesRevived = PlayerPrefsZALNOLIA.getInt("RevivesUsed");
            timesRevived++;
            PlayerPrefsZALNOLIA.setInt("RevivesUsed", timesRevived);
            FlurryAndroid.logEvent("Revive Button Hit: World " + (GameData.GetCurrentSelectedWorld() + 1) + " Level " + (GameData.GetCurrentSelectedLevel() + 1), false);
        }
	}
}

/*
 * When tapped, opens the buy-coins dialog, preferring the tagged menu navigator's coroutine and
 * otherwise using the game master. Does nothing if neither is found.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyCoinsBtn : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		
		GameObject menuNavigate = GameObject.FindWithTag("MenuNavigator");
		GameObject gm = GameObject.FindWithTag("Game Master");
		
		if (menuNavigate != null)
		{
			StartCoroutine(((MenuNavigator)menuNavigate.GetComponent(typeof(MenuNavigator))).ShowBuyCoinDiag());
		}
		else if (gm != null)
		{
			((GameMaster)gm.GetComponent(typeof(GameMaster))).ShowBuyCoinDiag();
		}			
	}
}

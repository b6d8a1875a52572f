/*
 * When online, a tap sends "onTouchBuy" with productIdentifiersNum to the object tagged "IAP";
 * CoinAmount is not read here.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class PurchaseCoinsBtn : TouchGUIObject {
	
	public int CoinAmount;
	public int productIdentifiersNum;

	public override void Tapped ()
	{
		base.Tapped ();
		
		if(GameData.getInternetReachability())
			GameObject.FindWithTag("IAP").SendMessage("onTouchBuy", productIdentifiersNum);
	}
}

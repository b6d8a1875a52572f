/*
 * Sells three coin packs through the GoogleIAB billing plugin and credits coins when a purchase
 * succeeds. Start initialises billing, and the billing-supported event marks the store available
 * and queries inventory. NeedCoinsPopup offers the smallest pack that covers the shortfall, and
 * onTouchBuy starts a purchase. isBuying blocks a second purchase until the success or failure
 * event clears it. productIdentifiers and packageCoinAmmounts are parallel arrays matched by
 * index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class IAPHandler : MonoBehaviour
{
	private MenuNavigator TheMenuNavigator;
	
	private bool isBuying;
	private bool hasStartedStoreKit;
	
	/// <summary>
	/// Coin amounts per pack, matched by index with productIdentifiers, so both arrays must keep
	/// the same length and order.
	/// </summary>
	private int[] packageCoinAmmounts = new int[] {30000, 100000, 200000};
	
	public string[] productIdentifiers = new string[] {"com.evredor.burnthelot.coinpack1", 
														"com.evredor.burnthelot.coinpack2", 
														"com.evredor.burnthelot.coinpack3"};
	private bool GoogleStoreAvailable;
	
	/// <summary>
	/// Pack index chosen by NeedCoinsPopup and read back by NeedCoinPopupClick after the dialog
	/// closes.
	/// </summary>
	private int packageNeeded;
	
	
	public virtual void Awake()
	{
		// Keeps the handler and its billing event subscriptions alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void OnEnable()
	{
		// Listen to all billing events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Removes exactly what OnEnable added, so a disabled handler gets no billing callbacks.
	/// </summary>
	public virtual void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	public virtual void Start()
	{
		GameObject TMN = GameObject.FindWithTag("MenuNavigator");
		if(TMN != null)
		TheMenuNavigator = (MenuNavigator) TMN.GetComponent(typeof(MenuNavigator));
		
		//KEYS
		GoogleIAB.enableLogging(false);
		GoogleIAB.init(GameData.AndroidKey);
	}
	
	
	
	
	public virtual void onTouchBuy(int prod_num)
	{
		bool showWindow;
		showWindow = true;
		
		string productToBuy;
		// prod_num indexes productIdentifiers directly, so a value outside 0 to 2 throws before
		// the isBuying check is reached.
		productToBuy = productIdentifiers[prod_num];
		
		if(!isBuying)
		{
			
			isBuying = true;
			
	
			// The dialog is shown before the store check, and purchaseProduct runs only after
			// billing was reported supported, since showWindow is always true.
			NativeDialogs.Instance.ShowProgressDialog("HANG ON", "Squaring your request...", true, false); 
			
			//Request Google Purchase
			if(GoogleStoreAvailable == showWindow)
			GoogleIAB.purchaseProduct(productToBuy);
			
		}
	
	}
	
	public virtual void NeedCoinsPopup(int price)
	{	
		
		int playerOverallCoins = GameData.GetCurrentPlayerOverallCoins();
		int remainder = price - playerOverallCoins;
		
		// Walks from the largest pack down and overwrites packageNeeded whenever a pack covers the
		// remainder, so the smallest covering pack wins. Example: price 150,000 with 20,000 coins
		// gives a remainder of 130,000; index 2 matches, while indexes 1 and 0 do not, so the
		// 200,000 pack is offered. If no pack covers the remainder, packageNeeded keeps its
		// earlier value.
		for (int i = packageCoinAmmounts.Length - 1; i >= 0; i--)
		{
			if(remainder <= packageCoinAmmounts[i])
			packageNeeded = i;
		}
		
		
		NativeDialogs.Instance.ShowMessageBox(
			"Better check your bankroll!", 
			"Looks like you need " + string.Format("{0:N0}",remainder) + 
			 " more coins to purchase this.\n\n Buy " + string.Format("{0:N0}",packageCoinAmmounts[packageNeeded] ) + " coins?",
			new string[] {"Cancel", "Buy" },  
			false, 
			NeedCoinPopupClick
		);
	}
	
	public virtual void NeedCoinPopupClick(string button)
	{
		
		// The callback receives the pressed button's label, so only the exact text Buy starts a
		// purchase.
		if(button == "Buy")
		onTouchBuy(packageNeeded);
	}
	
	// Event handlers
	private void billingSupportedEvent()
	{
		GoogleStoreAvailable = true;
		
		//Request products
		// QueryItems
		GoogleIAB.queryInventory(productIdentifiers);
		
	}
	
	private void billingNotSupportedEvent( string error )
	{
		NativeDialogs.Instance.HideProgressDialog();
		
		GoogleStoreAvailable = false;
	}
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
	}
	
	private void queryInventoryFailedEvent( string error ) 
	{
		NativeDialogs.Instance.HideProgressDialog();
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		int prodNum = 0;
		// Finds the bought product's index to look up its coin amount, and consuming the product
		// lets the same pack be bought again. An unknown product credits nothing but still hides
		// the dialog and clears isBuying.
		foreach (string prod in productIdentifiers)
		{
			if(prod == purchase.productId)
			{
				
				GameData.AddCoins(packageCoinAmmounts[prodNum]);
				GoogleIAB.consumeProduct(purchase.productId);
				
				FlurryAndroid.logEvent("Purchased " + packageCoinAmmounts[prodNum] + " Coins", false);
				
				break;
			}
			prodNum += 1;
		}
	
		NativeDialogs.Instance.HideProgressDialog();
		isBuying = false;
	}
	
	private void purchaseFailedEvent( string error ) 
	{
		NativeDialogs.Instance.HideProgressDialog();
		
		
		NativeDialogs.Instance.ShowMessageBox(
			"Your bit got busted!", 
			"We can't complete your purchase right now. Please check your device or account settings and try again.",
			new string[] {"OK" },  
			false, 
			(string button) => 
			{ 
			}
		);
		
		isBuying = false;
	}
	
	
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
	}
	
	private void consumePurchaseFailedEvent( string error ) 
	{
	}
	
}

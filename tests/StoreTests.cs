/*
 * Drives the store through the booted menu: buying a locked skin, running short of coins, buying
 * coin packs and opening the coin dialog from inside a level. Each test boots with a coin balance,
 * taps GUI objects, advances Host time and checks GameData, PlayerPrefs and NativeDialogs. Each
 * ends by requiring that Host recorded no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// The id is a GameObject name made by StoreScene.Item, such as "Clown".
	/// </summary>
	static SelectableItem OpenCharacterSelect(MenuNavigator nav, string id, float seconds = 2)
	{
		nav.ShowCharacterSelect();
		Host.Run(seconds);
		return GameObject.Find(id).GetComponent<SelectableItem>();
	}

	[Fact]
	public void ALockedSkinWithEnoughCoinsAsksToConfirmThenBuyingSpendsThemUnlocksCountsAndEquipsIt()
	{
		MenuNavigator nav = StoreScene.BootToStore(6000);
		SelectableItem clown = OpenCharacterSelect(nav, "Clown", 1);
		// A tap made while time runs at a tenth of its speed is expected to open no confirm
		// dialog.
		Time.timeScale = 0.1f;
		Tap(clown.equipBtn);
		Time.timeScale = 1;
		Host.Run(2);
		Assert.False(Object.FindObjectOfType<ConfirmPurchaseDiag>());

		Tap(clown.equipBtn);
		Host.Run(1);
		// Cancelling leaves the 6000 coins and writes no "Clown" key.
		Tap(Object.FindObjectOfType<CancelConfirmDiag>());
		Host.Run(2);
		Assert.False(Object.FindObjectOfType<ConfirmPurchaseDiag>());
		Assert.Equal(6000, GameData.GetCurrentPlayerOverallCoins());
		Assert.False(PlayerPrefs.HasKey("Clown"));

		Tap(clown.equipBtn);
		Host.Run(1);
		var diag = Object.FindObjectOfType<ConfirmPurchaseDiag>();
		// The 5000 price is shown with a thousands separator.
		Assert.Equal("5,000", diag.coinAmount.text);
		Assert.NotNull(diag.itemGFX.texture);
		Tap(diag.purchaseBtn);
		Host.Run(2);

		// 6000 minus the 5000 price leaves 1000, in both GameData and PlayerPrefs.
		Assert.Equal(1000, GameData.GetCurrentPlayerOverallCoins());
		Assert.Equal(1000, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Clown"));
		// Progress is read under each achievement's Android id, giving 2, 1 and 1.
		Assert.Equal(new[] { 2, 1, 1 }, new[] { "Coterie Collector", "Carney Cultery", "Locked & Loaded" }.Select(a => PlayerPrefs.GetInt(AchievementTracker.GetAchievement(a).AchievementID_Android)));
		Assert.Equal("Clown", PlayerPrefs.GetString("EquippedSkin"));
		Assert.True(clown.isEquipped);
		Assert.False(Object.FindObjectOfType<ConfirmPurchaseDiag>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TooFewCoinsOffersTheSmallestPackThatCoversThemAndItsPurchaseFailsUnpaid()
	{
		MenuNavigator nav = StoreScene.BootToStore(1000);
		SelectableItem clown = OpenCharacterSelect(nav, "Clown");
		NativeDialogs dialogs = NativeDialogs.Instance;

		// With 1000 coins, the 5000 Clown is 4000 short. The smallest pack that covers the gap is
		// 30,000, and the message shows at once, with no Host.Run.
		Tap(clown.equipBtn);
		Assert.False(Object.FindObjectOfType<ConfirmPurchaseDiag>());
		Assert.Contains("need 4,000 more coins", dialogs.MessageBoxMessage);
		Assert.Contains("Buy 30,000 coins?", dialogs.MessageBoxMessage);
		dialogs.Answer("Cancel");
		Assert.False(dialogs.IsMessageBoxOpen || dialogs.IsProgressDialogShowing);

		Tap(clown.equipBtn);
		// Nothing pays for the pack, so the purchase fails with that title, and the coins and the
		// Clown key stay unchanged.
		dialogs.Answer("Buy");
		Assert.Equal("Your bit got busted!", dialogs.MessageBoxTitle);
		Assert.False(dialogs.IsProgressDialogShowing);
		Assert.Equal(1000, GameData.GetCurrentPlayerOverallCoins());
		Assert.Equal(0, PlayerPrefs.GetInt("Clown"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyCoinsOpensThePacksWhoseUnpaidPurchaseFailsAndOnlyARaisedSuccessAddsCoins()
	{
		MenuNavigator nav = StoreScene.BootToStore(1000);
		NativeDialogs dialogs = NativeDialogs.Instance;
		bool consumed = false;
		GoogleIABManager.consumePurchaseSucceededEvent += p => consumed = true;

		Tap(GameObject.Find("BuyCoinsBtn").GetComponent<BuyCoinsBtn>());
		Host.Run(1);
		var pack = GameObject.Find("Pack1").GetComponent<PurchaseCoinsBtn>();
		// While unreachable, a pack tap opens neither a message box nor a progress dialog; once
		// reachable, it fails with the busted title.
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		Tap(pack);
		Assert.False(dialogs.IsMessageBoxOpen || dialogs.IsProgressDialogShowing);
		Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Tap(pack);
		Assert.Equal("Your bit got busted!", dialogs.MessageBoxTitle);
		dialogs.Answer("OK");
		Assert.Equal(1000, GameData.GetCurrentPlayerOverallCoins());

		// Only this raised success adds coins: 1000 plus Pack1's 100,000 gives 101,000, shown in
		// PlayerPrefs and in the counter. It also fires the consume event.
		GoogleIABManager.RaisePurchaseSucceeded("com.evredor.burnthelot.coinpack2");
		Host.Frame();
		Assert.Equal(101000, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("101,000", GameObject.Find("TopMenuCoins").guiText.text);
		Assert.True(consumed);
		Assert.False(dialogs.IsProgressDialogShowing);

		Tap(GameObject.Find("Cancel").GetComponent<CancelBuyCoinDiag>());
		Host.Run(2);
		Assert.False(GameObject.Find("Pack1"));
		// The need-coins dialog is opened straight from the navigator and closed by its own
		// Cancel.
		nav.ShowNeedCoinsDiag();
		Host.Run(1);
		Tap(GameObject.Find("Cancel").GetComponent<CancelNeedCoinsDiag>());
		Host.Run(2);
		Assert.False(GameObject.Find("Cancel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InALevelBuyCoinsOpensTheGameMastersDialogOverTheGameOverButtonsAndCancelBringsThemBack()
	{
		StoreScene.BootToStore(1000);
		GameOverPopup popup = StoreScene.LoadLevelHUD();

		Tap(GameObject.Find("BuyCoinsBtn").GetComponent<BuyCoinsBtn>());
		Host.Run(1.5f);
		Tap(GameObject.Find("Pack2").GetComponent<PurchaseCoinsBtn>());
		NativeDialogs.Instance.Answer("OK");
		Assert.Equal(1000, GameData.GetCurrentPlayerOverallCoins());
		// While the coin dialog is open the retry button sits at x 1; after Cancel it returns to
		// 0, checked to 3 decimal places.
		Assert.Equal(1, popup.RetryBtn.transform.position.x);

		Tap(GameObject.Find("Cancel").GetComponent<CancelBuyCoinDiag>());
		Host.Run(2);
		Assert.False(GameObject.Find("Pack2"));
		Assert.Equal(0, popup.RetryBtn.transform.position.x, 3);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Builds in code the GameObjects that the main menu scene and the store's GUI prefabs hold, and
 * registers them with Host under the scene names and resource paths the game loads. Node is the
 * base builder behind every other helper. Button adds a sized GUITexture so taps can hit the
 * object, and List and Item assemble the selectable item lists. BootToStore writes PlayerPrefs and
 * registers every scene and resource before it calls Host.LoadFirstScene, then waits for MainMenu.
 * The menu root is built once, and the scene callback instantiates a copy of it on each load.
 */
using UnityEngine;

/// <summary>
/// The main menu scene and the store's GUI prefabs (Prefabs/GUI/...) as the scene and the prefabs hold them:
/// the menu navigator with its fixed buttons, the character select page with its item lists, and the dialogs.
/// </summary>
public static class StoreScene
{
	/// <summary>
	/// Parents the object before setting localPosition, so x and y are relative to the parent; with
	/// a null parent the object stays at the root.
	/// </summary>
	public static GameObject Node(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = Host.Prefab(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Legacy GUITextures are placed and sized in viewport units. So x and y run from 0 to 1, and
	/// the 0.05 scale makes each button 5% of the screen wide and high.
	/// </summary>
	public static T Button<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject go = Node(name, parent, x, y);
		go.transform.localScale = new Vector3(0.05f, 0.05f, 1);
		go.AddComponent<GUITexture>().texture = new Texture2D(64, 64);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Creates a GUIText at the parent's origin; the dialogs use it for fields the tests read back.
	/// </summary>
	static GUIText Text(string name, GameObject parent)
	{
		return Node(name, parent).AddComponent<GUIText>();
	}

	/// <summary>Registers the scenes and prefabs, boots the game to the main menu and returns its navigator.</summary>
	public static MenuNavigator BootToStore(int coins)
	{
		// Both keys are written before Boot.RegisterScenes and the first scene load, so the game
		// starts with the given coin balance.
		PlayerPrefs.SetInt("PlayerCoins", coins);
		PlayerPrefs.SetInt("Wood47PopupShown", 1);
		Boot.RegisterScenes();
		GameObject menu = Menu();
		// Runs on each MainMenu load and instantiates a copy of the root that Menu built once.
		Host.Scene("MainMenu", 1, () => Object.Instantiate(menu));
		// Each name that Menu sets on the navigator has a prefab here under Prefabs/GUI/ with the
		// same last segment.
		Host.Resource("Prefabs/GUI/WorldSelect", Node("WorldSelect", null));
		Host.Resource("Prefabs/GUI/CharacterSelectScreen", CharacterPage());
		Host.Resource("Prefabs/GUI/ConfirmDiag", ConfirmDiag());
		Host.Resource("Prefabs/GUI/BuyCoinDiag", BuyCoinDiag());
		Host.Resource("Prefabs/GUI/NeedCoinsDiag", Dialog<CancelNeedCoinsDiag>("NeedCoinsDiag"));
		Host.Resource("Prefabs/GUI/SyncCloudDiag", SyncCloudDiag());
		Host.Resource("Prefabs/GUI/AchievementPopup", AchievementPopup());
		// Registers each skin at Item's default base path plus its id, with two child anchors
		// named WeaponPOS and WeaponPOS2.
		foreach (string id in new[] { "Cowboy", "Clown" }) {
			GameObject skin = Node(id, null);
			Node("WeaponPOS", skin);
			Node("WeaponPOS2", skin);
			Host.Resource("Prefabs/Skins/" + id, skin);
		}
		// These paths equal the itemBasePath plus id of the melee and projectile items in
		// CharacterPage.
		Host.Resource("Prefabs/Weapons/Melee/Fists", Node("Fists", null));
		Host.Resource("Prefabs/Weapons/Projectile/SixShooter", Node("SixShooter", null));
		// The last path segment equals the Clown item's popupGraphic, and a purchase test expects
		// the confirm dialog's picture to have a texture.
		Host.Resource("Texture/accept window/Clown", new Texture2D(256, 256));
		Host.LoadFirstScene("Start");
		// Fails the calling test unless MainMenu is loaded within the RunUntil limit of 30, then
		// runs Host for 2 more before finding the navigator by the tag that Menu set.
		Xunit.Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		Host.Run(2);
		return GameObject.FindWithTag("MenuNavigator").GetComponent<MenuNavigator>();
	}

	/// <summary>Loads a scene that holds, as a level does once started, the player HUD with its game-over popup and a buy-coins button.</summary>
	public static GameOverPopup LoadLevelHUD()
	{
		// The root is tagged HUD, and the popup's retry, quit and revive fields are wired to its
		// own children.
		GameObject hud = Node("PlayerHUD", null);
		hud.tag = "HUD";
		GameObject popup = Node("GameOverPopup", hud);
		var g = popup.AddComponent<GameOverPopup>();
		g.RetryBtn = Node("Retry", popup);
		g.QuitBtn = Node("Quit", popup);
		g.reviveBtn = Node("Revive", popup);
		g.reviveBtnPopup = Node("RevivePopup", popup);
		g.reviveBtnPopup.AddComponent<ReviveBtnPopup>();
		hud.AddComponent<PlayerHUD>().GameOverPopupObj = popup;
		// A buy-coins button on the popup, at the same position as the menu's one, for the
		// in-level store test.
		Button<BuyCoinsBtn>("BuyCoinsBtn", popup, 0.5f, 0.9f);
		// Registers the HUD as scene "Level" with index 40, loads it and runs one frame before the
		// popup is looked up.
		Host.Scene("Level", 40, () => Object.Instantiate(hud));
		Application.LoadLevel("Level");
		Host.Frame();
		return Object.FindObjectOfType<GameOverPopup>();
	}

	static GameObject Menu()
	{
		GameObject root = Node("MainMenu", null);
		GameObject navObj = Node("MenuNavigator", root);
		navObj.tag = "MenuNavigator";
		var nav = navObj.AddComponent<MenuNavigator>();
		// The navigator holds pages and dialogs by name, not by object; BootToStore registers each
		// one.
		nav.WorldSelect = "WorldSelect";
		nav.CharacterSelect = "CharacterSelectScreen";
		nav.ConfirmDiag = "ConfirmDiag";
		nav.BuyCoinDiag = "BuyCoinDiag";
		nav.NeedCoinsDiag = "NeedCoinsDiag";
		nav.SyncCloudDiag = "SyncCloudDiag";
		nav.FadeOutObj = Node("FadeOut", root);
		nav.FadeOutObj.AddComponent<GUITexture>();
		nav.CharacterCamera = Node("CharacterCamera", root);
		// The five navigator buttons share the row at y 0.9, with x stepping by 0.2 from 0.1 to
		// 0.9, so none overlaps.
		nav.CharacterSelectBtn = Button<TouchGUIObject>("CharacterSelectBtn", root, 0.1f, 0.9f).gameObject;
		nav.AchievementBtn = Button<GameCenterBtn>("AchievementBtn", root, 0.3f, 0.9f).gameObject;
		nav.BuyCoinsBtn = Button<BuyCoinsBtn>("BuyCoinsBtn", root, 0.5f, 0.9f).gameObject;
		nav.SettingsBtn = Button<TouchGUIObject>("SettingsBtn", root, 0.7f, 0.9f).gameObject;
		nav.CharacterBackBtn = Button<TouchGUIObject>("CharacterBackBtn", root, 0.9f, 0.9f).gameObject;
		nav.CharactorModelDisplay = Node("ModelDisplay", root).AddComponent<CharacterSelectModelDisplay>();
		// The cloud sync button isn't stored on the navigator and sits below the back button at y
		// 0.7.
		Button<SyncCloudBtn>("SyncCloudBtn", root, 0.9f, 0.7f);
		// Coin counter whose GUIText the tests read for the formatted balance.
		GameObject coins = Node("TopMenuCoins", root, 0.5f, 0.8f);
		coins.AddComponent<GUIText>();
		coins.AddComponent<TopMenuCoins>();
		return root;
	}

	/// <summary>The character select page: the skin list holds the default Cowboy and the Clown for sale, each weapon list its default.</summary>
	static GameObject CharacterPage()
	{
		GameObject page = Node("CharacterSelectScreen", null);
		// The Cowboy costs 0 and the Clown 5000. The x values 0.2, 0.4, 0.6 and 0.8 keep all four
		// item buttons apart.
		List(page, "CharacterSelect", Item("Cowboy", 0, 0.2f), Item("Clown", 5000, 0.4f));
		List(page, "MeleeWeaponsSelect", Item("Fists", 0, 0.6f, SelectableItem.itemType.melee, "Prefabs/Weapons/Melee/"));
		List(page, "ProjectileWeaponsSelect", Item("SixShooter", 0, 0.8f, SelectableItem.itemType.projectile, "Prefabs/Weapons/Projectile/"));
		return page;
	}

	/// <summary>
	/// Reparents the items under the list, and itemList keeps them in argument order.
	/// </summary>
	static void List(GameObject page, string name, params SelectableItem[] items)
	{
		var list = Node(name, page).AddComponent<ItemSelectionList>();
		list.upArrow = Node("Up", list.gameObject);
		list.downArrow = Node("Down", list.gameObject);
		foreach (SelectableItem item in items) item.transform.parent = list.transform;
		list.itemList = items;
	}

	/// <summary>
	/// Defaults to a skin under Prefabs/Skins/. The id, name and popupGraphic all equal id,
	/// matching the resources that BootToStore registers. The child equip button links back to its
	/// item, and the tests tap that button.
	/// </summary>
	static SelectableItem Item(string id, int price, float x, SelectableItem.itemType type = SelectableItem.itemType.skin, string path = "Prefabs/Skins/")
	{
		var item = Button<SelectableItem>(id, null, x, 0);
		item.ItemType = type;
		item.itemBasePath = path;
		item.itemID = item.itemName = item.popupGraphic = id;
		item.purchasePrice = price;
		GameObject btn = Node("EquipBtn", item.gameObject);
		btn.AddComponent<GUITexture>().texture = new Texture2D(64, 64);
		btn.AddComponent<HUDElementTexture>();
		item.equipBtn = btn.AddComponent<EquipBtn>();
		item.equipBtn.SelectableItemObj = item;
		item.equipBtn.PurchaseFont = new Font();
		return item;
	}

	/// <summary>
	/// Every dialog gets a TCancel button named "Cancel" at (0.6, 0.3), which the tests find by
	/// that name.
	/// </summary>
	static GameObject Dialog<TCancel>(string name) where TCancel : Component
	{
		GameObject d = Node(name, null);
		Button<TCancel>("Cancel", d, 0.6f, 0.3f);
		return d;
	}

	static GameObject ConfirmDiag()
	{
		GameObject d = Dialog<CancelConfirmDiag>("ConfirmDiag");
		var c = d.AddComponent<ConfirmPurchaseDiag>();
		c.titleText = Text("Title", d);
		c.coinAmount = Text("Price", d);
		c.itemGFX = Node("Picture", d).AddComponent<GUITexture>();
		// Buy sits at x 0.4, left of Cancel at 0.6.
		c.purchaseBtn = Button<PurchaseButton>("Buy", d, 0.4f, 0.3f);
		return d;
	}

	static GameObject BuyCoinDiag()
	{
		GameObject d = Dialog<CancelBuyCoinDiag>("BuyCoinDiag");
		int[] coins = { 30000, 100000, 200000 };
		// Button i, named "Pack" plus i, gets product number i and coins[i]. Its x is 0.2, 0.4 or
		// 0.6, all at y 0.5, above the Cancel button.
		for (int i = 0; i < 3; i++) {
			var b = Button<PurchaseCoinsBtn>("Pack" + i, d, 0.2f + 0.2f * i, 0.5f);
			b.productIdentifiersNum = i;
			b.CoinAmount = coins[i];
		}
		return d;
	}

	static GameObject SyncCloudDiag()
	{
		// Its back button takes the Cancel role, and six texts show coins, items and levels,
		// locally and in the cloud.
		GameObject d = Dialog<CloudSyncBackBtn>("SyncCloudDiag");
		var p = d.AddComponent<CloudPopup>();
		p.coinsLocalTextLocal = Text("CoinsLocal", d);
		p.purchasedItemsTextLocal = Text("ItemsLocal", d);
		p.levelsCompletedTextLocal = Text("LevelsLocal", d);
		p.coinsLocalTextCloud = Text("CoinsCloud", d);
		p.purchasedItemsTextCloud = Text("ItemsCloud", d);
		p.levelsCompletedTextCloud = Text("LevelsCloud", d);
		Button<CloudSave>("Save", d, 0.2f, 0.3f);
		Button<CloudLoad>("Load", d, 0.4f, 0.3f);
		return d;
	}

	static GameObject AchievementPopup()
	{
		GameObject root = Node("AchievementPopup", null);
		var bar = root.AddComponent<AchievementBarPopup>();
		bar.TextTopPath = Node("Top", root);
		bar.TextBottomPath = Node("Bottom", root);
		// Each of the two text rows gets both a GUIText and a HUDElementText.
		foreach (GameObject t in new[] { bar.TextTopPath, bar.TextBottomPath }) {
			t.AddComponent<GUIText>();
			t.AddComponent<HUDElementText>();
		}
		return root;
	}
}

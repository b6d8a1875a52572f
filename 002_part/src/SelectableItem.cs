/*
 * A skin, melee or projectile entry in an ItemSelectionList. Setup, called by the list after it
 * assigns the index, finds the GameMaster and MenuNavigator by tag. It then reads unlock and equip
 * state from PlayerPrefsZALNOLIA and sets the EquipBtn look to match. Selected runs when the
 * EquipBtn is tapped. It either equips an unlocked item, saving it and passing its prefab path to
 * the menu display and the game master, or starts a purchase. Purchase deducts coins, saves,
 * unlocks and equips. Drags move the parent list and, on release, send it Down, Up or
 * ResetScrollPosition.
 */
using UnityEngine;
public class SelectableItem : TouchGUIObject
{
	public enum itemType :int {
		skin=0,
		melee=1,
		projectile=2
	}
	public itemType ItemType;
	public string itemBasePath="Prefabs/";
	/// <summary>
	/// The literal string "null" marks an unset ID, and the checks below skip storage work for it.
	/// </summary>
	public string itemID="null";
	public string itemName="null";
	public int purchasePrice;
	public string baseGraphicPath="Texture/accept window/";
	public string popupGraphic;
	public bool isEquipped;
	public bool isUnlocked;
	public EquipBtn equipBtn;
	public CharacterSelectModelDisplay CharactorModelDisplay;
	private int itemNum;
	private GameMaster TheGameMaster;
	private MenuNavigator menuNavigator;
	/// <summary>
	/// Once a purchase succeeds this stays set, so later Purchase calls on this item do nothing.
	/// </summary>
	private bool isPurchasing;
	//drag stuff
	private float offsetAmount=0.05F;
	private float yStartPos;
	private bool wasDragged;
	//====================================================
	public virtual void Setup()
	{
		GameObject foundObject=UnityEngine.GameObject.FindWithTag("Game Master");
		if(foundObject!=null) TheGameMaster=(GameMaster)foundObject.GetComponent(typeof(GameMaster));
		else Debug.LogError("ERROR: No Game Master!");
		foundObject=UnityEngine.GameObject.FindWithTag("MenuNavigator");
		if(foundObject!=null) menuNavigator=(MenuNavigator)foundObject.GetComponent(typeof(MenuNavigator));
		else Debug.LogError("ERROR: No Menu Navigator!");
		if(itemID=="null") Debug.LogError("Item ID set to null, please make it correlate to GameData array number");
		isUnlocked=false;
		isEquipped=false;
		// Unlock state must be read first, because checkEquipped only acts on unlocked items.
		checkUnlocked();
		checkEquipped();
	}
	public virtual int getItemNum()
	{
		return itemNum;
	}
	public virtual void setItemNum(int _num)
	{
		itemNum=_num;
	}
	//logic to see if this item is unlocked from user storage
	private void checkUnlocked()
	{
		if(itemID!="null")
		{
			int getUnlocked=PlayerPrefsZALNOLIA.getInt(itemID);
			// Only the stored value 1 counts as unlocked; any other value shows the price.
			if(getUnlocked==1)
			{
				isUnlocked=true;
				equipBtn.SetEquipTexture();
				// Each item found unlocked at setup adds one to the parent list's unlock count.
				transform.parent.SendMessage("AddCountUnlocked");
			}
			else
			{
				equipBtn.SetPurchaseTexture(purchasePrice);
			}
		}
	}
	//logic to see if this item is equipped from user storage
	public virtual void checkEquipped()
	{
		bool isTrue=true;
		if(itemID!="null" && isUnlocked==isTrue)
		{
			if(ItemType==itemType.skin)
			{
				string getEquipped=PlayerPrefsZALNOLIA.getString("EquippedSkin");
				if(getEquipped==itemID)//if this item was found, then select it
				{
					// This takes the full equip path, so the saved item is also passed to the menu
					// and game master, and the list scrolls to it.
					Selected();
				}
			}
			else if(ItemType==itemType.melee)
			{
				string getEquipped=PlayerPrefsZALNOLIA.getString("EquippedMelee");
				if(getEquipped==itemID)//if this item was found, then select it
				{
					Selected();
				}
			}
			else if(ItemType==itemType.projectile)
			{
				string getEquipped=PlayerPrefsZALNOLIA.getString("EquippedProjectile");
				if(getEquipped==itemID)//if this item was found, then select it
				{
					Selected();
				}
			}
		}
	}
	//called when you want to unlock this item
	public virtual void SetUnlocked()
	{
		isUnlocked=true;
		PlayerPrefsZALNOLIA.setInt(itemID,1);
		equipBtn.SetEquipTexture();
		transform.parent.SendMessage("AddCountUnlocked");
	}
	//called when you want to show this item as selected
	public virtual void SetSelected()
	{
		isEquipped=true;
		equipBtn.SetSelectedTexture();
	}
	//called when you want to show this item as NOT selected
	public virtual void SetNotSelected()
	{
		isEquipped=false;
		if(isUnlocked) equipBtn.SetEquipTexture();
		else equipBtn.SetPurchaseTexture(purchasePrice);
	}
	//called when the user tapes the sprite
	public virtual void Selected()
	{
		// Unlocked and not equipped means equip it. Locked and not planet-unlockable means
		// purchase. Already equipped only reshows the weapon model.
		if(isUnlocked && isEquipped==false)
		{
			SetSelected();
			//keep track of selected items
			if(ItemType==itemType.skin)
			{
				PlayerPrefsZALNOLIA.setString("EquippedSkin",itemID);
				menuNavigator.SetCharacterModel(itemBasePath+itemID);
				TheGameMaster.SetPlayerSkin(itemBasePath+itemID);
			}
			else if(ItemType==itemType.melee)
			{
				PlayerPrefsZALNOLIA.setString("EquippedMelee",itemID);
				menuNavigator.SetWeaponModelRight(itemBasePath+itemID);
				TheGameMaster.SetPlayerMelee(itemBasePath+itemID);
			}
			else if(ItemType==itemType.projectile)
			{
				PlayerPrefsZALNOLIA.setString("EquippedProjectile",itemID);
				menuNavigator.SetWeaponModelLeft(itemBasePath+itemID);
				TheGameMaster.SetPlayerGun(itemBasePath+itemID);
			}
			// The parent list marks this item selected, marks the rest not selected, and scrolls
			// to it.
			transform.parent.SendMessage("SetupSelectedItem",itemNum);
		}
		else if(isUnlocked==false && equipBtn.isPlanetUnlockable==false)//if not unlocked
		{
			int availCoins=GameData.GetCurrentPlayerOverallCoins();
			// With 500 coins and a price of 500 the confirm dialog opens; with 499, the IAP
			// object's NeedCoinsPopup is asked instead.
			if(availCoins>=purchasePrice)
			{
				menuNavigator.ShowConfirmDiag(this);
			}
			else
			{
				GameObject findiAP=UnityEngine.GameObject.FindWithTag("IAP");
				findiAP.SendMessage("NeedCoinsPopup",purchasePrice);
			}
		}
		else if(isEquipped==true && itemID!="null")//if already equipped
		{
			// Skins are not redisplayed when tapped again; only weapon models are refreshed.
			if(ItemType==itemType.melee)
			{
				menuNavigator.SetWeaponModelRight(itemBasePath+itemID);
			}
			else if(ItemType==itemType.projectile)
			{
				menuNavigator.SetWeaponModelLeft(itemBasePath+itemID);
			}
		}
	}
	//logic called after a user has agreed to purchese a character
	public virtual void Purchase()
	{
		if(!isPurchasing)
		{
			int availCoins=GameData.GetCurrentPlayerOverallCoins();
			// Coins and unlock state are checked again here rather than relying on the check made
			// in Selected.
			if(availCoins>=purchasePrice && isUnlocked==false)
			{
				isPurchasing=true;
				availCoins=availCoins-purchasePrice;
				GameData.SetCurrentPlayerOverallCoins(availCoins);
				// Progress is saved before unlocking; Selected then equips the item because it is
				// now unlocked but not equipped.
				GameData.SavePlayerProgress();
				SetUnlocked();
				Selected();
				//report sales to flurry
				if(ItemType==itemType.skin){
				   FlurryAndroid.logEvent("Skin Purchased: "+itemID, false);
				}
				else if(ItemType==itemType.melee){
				   FlurryAndroid.logEvent("Weapon Purchased: Melee: "+itemID, false);
				}
				else if(ItemType==itemType.projectile){
				   FlurryAndroid.logEvent("Weapon Purchased: Projectile: "+itemID, false);
				}
			}
			else
			{
				Debug.Log("Not Enough Coins or is already unlocked");
				isPurchasing=false;
			}
		}
	}
	//drag code
	//=====================================//
	public override void TapStart()
	{
		base.TapStart();
		iTween iT=(iTween)transform.parent.GetComponent(typeof(iTween));
		if(iT!=null) Destroy(iT);//stop any moving animations
		yStartPos=transform.parent.transform.position.y;
	}
	//Drag
	public override void Dragging(Vector2 pos)
	{
		base.Dragging(pos);
		wasDragged=true;
		// A 100 pixel drag moves the whole list 0.1 units, which is beyond the 0.05 threshold
		// checked on release.
		float offset=(pos.y-TouchStartPOS.y)*0.001F;
		float newYpos=yStartPos+offset;
		Vector3 incPos=transform.parent.transform.position;
		incPos.y=newYpos;
		transform.parent.transform.position=incPos;
	}
	//tap up
	public override void TapEnd()
	{
		base.TapEnd();
		if(wasDragged)
		{
			wasDragged=false;
			// Ending more than 0.05 above the start means the list was pushed up, so it moves Down
			// to the next item.
			if(transform.parent.transform.position.y>yStartPos+offsetAmount)
			{
				transform.parent.SendMessage("Down");
			}
			else if(transform.parent.transform.position.y<yStartPos-offsetAmount)
			{
				transform.parent.SendMessage("Up");
			}
			else
			{
				transform.parent.SendMessage("ResetScrollPosition");
			}
		}
	}
}

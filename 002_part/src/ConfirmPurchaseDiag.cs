/*
 * Fills the purchase confirmation popup with an item's price and popup graphic, and hands the item
 * to the purchase button.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmPurchaseDiag : MonoBehaviour {
	
	//CONSTRUCTOR: ConfirmPurchaseDiag.cs
	public ConfirmPurchaseDiag(){

	}

	public GUIText titleText;
	public GUIText coinAmount;
	public GUITexture itemGFX;
	
	public PurchaseButton purchaseBtn;
	
	/// <summary>
	/// The price uses the N0 format, so 12500 shows as "12,500" under an English culture.
	/// </summary>
	public virtual void Setup(SelectableItem item){
		titleText.text = "Confirm purchase of this item";
		purchaseBtn.SetSelectableItem(item);
		//-- Set the coinAmount text
		coinAmount.text = string.Format("{0:N0}", item.purchasePrice);
		//-- Set GFX texture
		itemGFX.texture = (Texture)Resources.Load(item.baseGraphicPath+item.popupGraphic);
	}
}

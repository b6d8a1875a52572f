/*
 * Switches an item button between three looks (selected, equip and purchase) and passes taps to
 * its SelectableItem. The first purchase call creates a child text object that shows the price
 * with thousands separators. It is placed relative to this button's HUD anchor, with separate
 * offsets per screen ratio. Later purchase calls only reactivate that label, and the other two
 * looks hide it. Planet-unlockable buttons use the planet texture and always end with the price
 * label hidden.
 */
using UnityEngine;
public class EquipBtn : TouchGUIObject
{
	public SelectableItem SelectableItemObj;
	public Texture2D SelectedTexture;
	public Texture2D PurchaseTexture;
	public Texture2D EquipTexture;
	public Texture2D PlanetUnlockTexture;
	public Font PurchaseFont;
	public bool isPlanetUnlockable;
	private GameObject textBox;
	//=====================================//
	public virtual void SetEquipTexture()
	{
		guiTexture.texture=EquipTexture;
		if(textBox) textBox.SetActive(false);
	}
	public virtual void SetPurchaseTexture(int amount)
	{
		bool isTrue=true;
		guiTexture.texture=(isPlanetUnlockable?(PlanetUnlockTexture):(PurchaseTexture));
		if(textBox==null)
		{
			textBox=new GameObject("PurchaseAmount");
			textBox.transform.parent=transform;
			textBox.AddComponent(typeof(GUIText));
			textBox.AddComponent(typeof(HUDElementText));
			textBox.AddComponent(typeof(EquipBtnText));
			HUDElementText theText=(HUDElementText)textBox.GetComponent(typeof(HUDElementText));
			HUDElementTexture theHud=(HUDElementTexture)GetComponent(typeof(HUDElementTexture));
			GUIText guiText=(GUIText)textBox.GetComponent(typeof(GUIText));
			theText.CenterX=true;
			theText.CenterY=true;
			theText.minFontSize=30;
			theText.maxFontSize=55;
			theText.AnchorOffsetAmountType=(HUDElementText.AmountType.Pixel);
			float x=theHud.AnchorOffsetAmount.x;
			float y=theHud.AnchorOffsetAmount.y;
			// Offsets are given in pixels and multiplied by the text's scale factor; with scale 2
			// the default anchor is the button's anchor offset plus 60 and 220.
			float scale=theText.GetScaleFactor();
			theText.UseRatioOverride=true;
			theText.AnchorOffsetAmount=(new Vector2(x+(30*scale), y+(110*scale)));
			theText.position4_3=(new Vector2(x+(30*scale), y+(120*scale)));
			theText.position3_2=(new Vector2(x+(30*scale), y+(125*scale)));
			theText.position16_9=(new Vector2(x+(30*scale), y+(130*scale)));
			guiText.font=PurchaseFont;
			guiText.fontSize=30;
			guiText.material=PurchaseFont.material;
			guiText.text=string.Format("{0:N0}",amount);
			theText.Init();
			float z=0.7F;
			Vector3 incPos;
			incPos=textBox.transform.localPosition;
			incPos.z=z;
			textBox.transform.localPosition=incPos;
		}
		else
		{
			textBox.SetActive(true);
		}
		// This runs after the label is either created or reactivated, so a planet-unlockable
		// button ends with it hidden in both cases.
		if(isPlanetUnlockable==isTrue)
		{
			textBox.SetActive(false);
		}
	}
	public virtual void SetSelectedTexture()
	{
		guiTexture.texture=SelectedTexture;
		if(textBox) textBox.SetActive(false);
	}
	public override void Tapped()
	{
		base.Tapped();
		SelectableItemObj.Selected();
	}
}

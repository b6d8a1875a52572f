/*
 * Confirm button of a purchase dialog: a tap sends "Purchase" to the item given through
 * SetSelectableItem, then tells the MenuNavigator to hide the confirm dialog.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class PurchaseButton : TouchGUIObject {

	public SelectableItem SelectableItemPath;

	public override void Tapped ()
	{
		base.Tapped ();
		if(SelectableItemPath != null)
			SelectableItemPath.SendMessage("Purchase");
		else
			Debug.LogWarning("No Path set for SelectableItemPath");

		GameObject.FindWithTag("MenuNavigator").SendMessage("HideConfirmDiag");
	}

	public virtual void SetSelectableItem (SelectableItem item)
	{
		SelectableItemPath = item;
	}
}

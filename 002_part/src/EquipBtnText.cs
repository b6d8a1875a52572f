/*
 * Passes taps on the price label up to the parent button.
 */
using UnityEngine;
public class EquipBtnText : TouchGUIObject
{
	public override void Tapped()
	{
		transform.parent.SendMessage("Tapped");
	}
}

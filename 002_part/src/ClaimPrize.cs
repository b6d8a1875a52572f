/*
 * Tapping destroys this control's parent object, closing whatever holds it.
 */
using UnityEngine;
public class ClaimPrize : TouchGUIObject
{
	public override void Tapped()
	{
		base.Tapped();
		
		Destroy(gameObject.transform.parent.gameObject);
	}
}

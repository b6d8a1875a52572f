/*
 * Tapping hides the prize popup through the MenuNavigator; the tagged object is found once in
 * Start and its component fetched on each tap.
 */
using UnityEngine;
public class ClosePrizeUnlocked : TouchGUIObject
{
	private GameObject findMenuNavigator;
	public override void Start()
	{
		findMenuNavigator=UnityEngine.GameObject.FindWithTag("MenuNavigator");
	}
	//tap
	public override void Tapped()
	{
		base.Tapped();
		if(findMenuNavigator!=null)
		{
			MenuNavigator theMenuNavigator=(MenuNavigator)findMenuNavigator.GetComponent(typeof(MenuNavigator));
			theMenuNavigator.HidePrizePopup();
		}
	}
}

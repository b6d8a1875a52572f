/*
 * Tapping this control asks the MenuNavigator, found by tag once in Start, to show the character
 * selection screen.
 */
using UnityEngine;
public class CharactorSelectStart : TouchGUIObject
{
	private MenuNavigator TheMenuNavigator;
	public override void Start()
	{
		GameObject gameObject = UnityEngine.GameObject.FindWithTag("MenuNavigator");
		if (gameObject != null) TheMenuNavigator = (MenuNavigator)gameObject.GetComponent(typeof(MenuNavigator));
	}
	public override void Tapped()
	{
		base.Tapped();
		TheMenuNavigator.ShowCharacterSelect();
	}
}

/*
 * Back button that, when tapped, shows world select through the MenuNavigator found by tag in
 * Start.
 */
using System;
using UnityEngine;

[Serializable]
public class CharactorSelectBack : TouchGUIObject
{
	private MenuNavigator TheMenuNavigator;

	public virtual void Start()
	{
		GameObject nav = GameObject.FindWithTag("MenuNavigator");
		if (nav != null)
		{
			TheMenuNavigator = (MenuNavigator) nav.GetComponent(typeof(MenuNavigator));
		}
	}

	public override void Tapped()
	{
		base.Tapped();
		TheMenuNavigator.ShowWorldSelect();
	}
}

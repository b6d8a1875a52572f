/*
 * An arrow button that scrolls its PlanetSelectionList, upward by default and downward when
 * isUpBtn is cleared.
 */
using UnityEngine;
public class PlanetSelectionListBtn : TouchGUIObject
{
	public bool isUpBtn;
	public PlanetSelectionList PlanetSelectionListObj;
	public PlanetSelectionListBtn()
	{
		isUpBtn=true;
	}
	public override void Tapped()
	{
		base.Tapped();
		if(isUpBtn)
		{
			PlanetSelectionListObj.Up();
		}
		else
		{
			PlanetSelectionListObj.Down();
		}
	}
}

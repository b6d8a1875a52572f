/*
 * An arrow button that scrolls its ItemSelectionList when tapped; it is an up arrow unless isUpBtn
 * is cleared.
 */
using UnityEngine;
public class ItemSelectionListBtn : TouchGUIObject
{
	public bool isUpBtn;
	public ItemSelectionList ItemSelectionListObj;
	public ItemSelectionListBtn()
	{
		isUpBtn=true;
	}
	//=====================================//
	public override void Tapped()
	{
		base.Tapped();
		if(isUpBtn)
		{
			ItemSelectionListObj.Up();
		}
		else
		{
			ItemSelectionListObj.Down();
		}
	}
	//=====================================//
}

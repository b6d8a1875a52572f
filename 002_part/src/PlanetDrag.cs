/*
 * Lets a planet be dragged vertically. On release it tells the list two levels up to go Down, go
 * Up or snap back, depending on the 0.05 threshold.
 */
using UnityEngine;
public class PlanetDrag : TouchGUIObject
{
	private float yStartPos;
	private bool wasDragged;
	private float offsetAmount;
	public PlanetDrag()
	{
		offsetAmount=0.05F;
	}
	public override void TapStart()
	{
		base.TapStart();
		iTween iT=(iTween)transform.parent.parent.GetComponent(typeof(iTween));
		// Removing the list's running tween keeps it from fighting the drag.
		if(iT!=null) Destroy(iT);//stop any moving animations
		yStartPos=transform.position.y;
	}
	//Drag
	public override void Dragging(Vector2 pos)
	{
		base.Dragging(pos);
		wasDragged=true;
		// A 100 pixel drag moves it 0.1 units, which is past the threshold.
		float offset=(pos.y-TouchStartPOS.y)*0.001F;
		float newYpos=yStartPos+offset;
		Vector3 incPos=transform.position;
		incPos.y=newYpos;
		transform.position=incPos;
	}
	//tap up
	public override void TapEnd()
	{
		base.TapEnd();
		if(wasDragged)
		{
			wasDragged=false;
			if(transform.position.y>yStartPos+offsetAmount)
			{
				transform.parent.parent.SendMessage("Down");
			}
			else if(transform.position.y<yStartPos-offsetAmount)
			{
				transform.parent.parent.SendMessage("Up");
			}
			else
			{
				transform.parent.parent.SendMessage("ResetScrollPosition");
			}
		}
	}
}

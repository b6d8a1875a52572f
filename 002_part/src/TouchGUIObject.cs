/*
 * Base class for touch buttons. Update hit-tests each touch against the attached GUITexture. A
 * press that began on the button and ends or is cancelled over it counts as a tap. Subclasses
 * override Tapped and call the base, which logs TrackFlurryEvent through FlurryAndroid when it is
 * set.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class TouchGUIObject : MonoBehaviour {
	
	public string TrackFlurryEvent;
	private bool TouchDown;
	protected Vector2 TouchStartPOS;
	protected Vector2 TouchEndPOS;

	public virtual void Start () {}

	public virtual void Update ()
	{
		if(guiTexture != null)
		{
			foreach (Touch theTouch in Input.touches)
			{	
				if((theTouch.phase == TouchPhase.Began) && guiTexture.HitTest(theTouch.position))
				{
					TapStart();
					TouchStartPOS = theTouch.position;
				}
				
				if((theTouch.phase == TouchPhase.Ended) || (theTouch.phase == TouchPhase.Canceled) )
				{
					if(guiTexture.HitTest(theTouch.position) && TouchDown)
						Tapped();
					
					// The flag is shared by all touches, so any touch that ends while it is set
					// clears it, even one that started somewhere else.
					if(TouchDown)
					{
						TapEnd();
						TouchEndPOS = theTouch.position;
					}
				}
				
				if((theTouch.phase == TouchPhase.Moved))
				{
					if(guiTexture.HitTest(theTouch.position) && TouchDown)
						Dragging(theTouch.position);
				}
			}

		}
	}
	
	public virtual void TapStart ()
	{
		TouchDown = true;
	}
	
	public virtual void Tapped ()
	{
		CheckForFlurryEvent();
	}
	
	public virtual void CheckForFlurryEvent ()
	{
		if (TrackFlurryEvent != null && TrackFlurryEvent != String.Empty )
            FlurryAndroid.logEvent(TrackFlurryEvent, false);
	}
	
	public virtual void TapEnd ()
	{
		TouchDown = false;
	}
	
	public virtual void Dragging (Vector2 pos)
	{
		
	}
}

/*
 * Makes a GUI texture arrow slide 50 pixels left or right from its starting inset over one second
 * while it fades out, then snaps it back and repeats after half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialArrow : MonoBehaviour 
{

	public Direction direction;
	
	Vector2 StartPOS;
	Vector2 EndPOS;
	
	public TutorialArrow()
	{
	}

	public virtual void Start()
	{
		float xVal = this.gameObject.guiTexture.pixelInset.x;
		float yVal = this.gameObject.guiTexture.pixelInset.y;
		StartPOS = new Vector2(xVal, yVal);
		
		if(direction == Direction.Left)
		{
			// Example: an inset x of 100 gives an end x of 50 for Left and 150 for Right, and y
			// stays the same.
			EndPOS = StartPOS - new Vector2(50, 0);
		}
		else
		{
			EndPOS = StartPOS + new Vector2(50, 0);
		}
		
		AnimateIt();
	}

	public virtual void AnimateIt()
	{
		iTween.ValueTo(this.gameObject, new Hashtable(){{"from",StartPOS},{"to",EndPOS},{"time",1},{"easetype","easeOutExpo"},{"onupdate","MoveIt"},
		                                                      {"onupdatetarget",this.gameObject},{"oncomplete","ResetAni"},{"oncompletetarget",this.gameObject}});
			
		Color tempColor = this.gameObject.guiTexture.color;
		tempColor.a = 0.5f;
		this.gameObject.guiTexture.color = tempColor;
		// The fade waits 0.5 seconds and then runs for 0.5, so it ends together with the
		// one-second slide.
		iTween.FadeTo(this.gameObject, new Hashtable(){{"alpha", 0},{"time",0.5f},{"delay", 0.5f},{"easetype","easeOutExpo"}});
	}

	/// <summary>
	/// Named as the slide's oncomplete callback, so each finished slide restarts the cycle.
	/// </summary>
	public virtual IEnumerator ResetAni()
	{
		MoveIt(StartPOS);
		yield return new WaitForSeconds(0.5f);
		AnimateIt();
	}

	public virtual void MoveIt(Vector2 pos)
	{
		float xVal = pos.x;
		Rect tempRect = this.gameObject.guiTexture.pixelInset;
		tempRect.x = xVal;
		this.gameObject.guiTexture.pixelInset = tempRect;
		
		float yVal = pos.y;
		tempRect = this.gameObject.guiTexture.pixelInset;
		tempRect.y = yVal;
		this.gameObject.guiTexture.pixelInset = tempRect;
	}

	[System.Serializable]
	public enum Direction
	{
		Left,
		Right,
	}
}

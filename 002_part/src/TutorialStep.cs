/*
 * Shows one tutorial popup as a GUI texture that grows out of its centre into its set inset, and
 * hides it by deactivating its object. Tutorial calls ShowItems and HideItems on each step, and
 * SetHidden keeps a step from being shown again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialStep : MonoBehaviour 
{
	float animationTime;
	string easeType;
	
	bool isHidden = false;
	
	public TutorialStep()
	{
		animationTime = 0.7f;
		easeType = "easeOutBack";
	}

	public virtual void Awake()
	{
		// Each step starts inactive, so ShowItems passes its activeSelf check the first time it is
		// called.
		HideItems();
	}

	public virtual void ShowItems()
	{
		// Does nothing while the object is active, so calling it on every tick does not restart
		// the animation.
		if(!this.gameObject.activeSelf && !isHidden)
		{
			this.gameObject.SetActive(true);
			
			float popupWidth = this.gameObject.guiTexture.pixelInset.width;
			float popupHeight = this.gameObject.guiTexture.pixelInset.height;
			
			float xVal = this.gameObject.guiTexture.pixelInset.x;
			float yVal = this.gameObject.guiTexture.pixelInset.y;
			
			Vector2 finalScale = new Vector2(popupWidth, popupHeight);
			
			iTween.ValueTo(this.gameObject, new Hashtable(){{"from",new Vector2(0, 0)},{"to",finalScale},{"time",animationTime},
		                                                     {"easetype",easeType},{"onupdate","scaleIt"},{"onupdatetarget",this.gameObject}});
		
			// This is the centre of the inset. Example: x 10, y 20, width 200 and height 100 start
			// at (110, 70) and move to (10, 20) while the size grows from 0 to 200 by 100.
			Vector2 bottomRight = new Vector2(xVal + popupWidth*0.5f, yVal + popupHeight*0.5f);
			Vector2 topLeft = new Vector2(xVal, yVal);
	        
			// Sets the size to zero at once so the popup never shows at full size before the first
			// tween update.
			scaleIt(new Vector2(0,0));
			
			iTween.ValueTo(this.gameObject, new Hashtable(){{"from",bottomRight},{"to",topLeft},{"time",animationTime},
		                                                     {"easetype",easeType},{"onupdate","moveIt"},{"onupdatetarget",this.gameObject}});
			
			
		}
	}

	public virtual void scaleIt(Vector2 size)
	{
		float width = size.x;
		Rect tempRect = this.gameObject.guiTexture.pixelInset;
		tempRect.width = width;
		this.gameObject.guiTexture.pixelInset = tempRect;
		
		float height = size.y;
		tempRect = this.gameObject.guiTexture.pixelInset;
		tempRect.height = height;
		this.gameObject.guiTexture.pixelInset = tempRect;
	}

	public virtual void moveIt(Vector2 pos)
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

	public virtual void HideItems()
	{
		bool isActive = (this.gameObject.activeSelf == true);
		if(isActive == true) 
		{
			// Removes the running tweens first so they do not keep changing the inset while the
			// object is off.
			foreach(iTween tempiTween in this.gameObject.GetComponents(typeof(iTween))) Destroy(tempiTween);
			this.gameObject.SetActive(false);
		}
	}

	public virtual void SetHidden()
	{
		isHidden = true;
		HideItems();
	}
}

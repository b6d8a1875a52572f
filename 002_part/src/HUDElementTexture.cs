/*
 * Sizes and places a GUITexture on screen in pixels by editing its pixelInset. Awake sets the
 * inset to the texture's native size and resets the transform, so the inset is measured from the
 * parent's position or from the screen origin. It then scales before positioning, because
 * positioning reads the scaled inset width and height. Scaling either fills a fraction of the
 * screen or multiplies the native size by a factor that grows with screen height. Positioning
 * applies anchor, center and per-aspect-ratio offsets, using the screen size captured once in
 * Awake.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
[ExecuteInEditMode]
public class HUDElementTexture : MonoBehaviour {


	/// <summary>
	/// Pixel offsets are multiplied by GetScaleFactor; Percent offsets are fractions of the screen
	/// size, so 0.1 on a 1024-wide screen gives 102.4 pixels.
	/// </summary>
	public enum AmountType {
		Pixel = 0,
		Percent = 1,
	}


	//CLASS VARIABLES

	public bool AnchorTop;
	public bool AnchorRight;
	public bool AnchorBottom;
	public bool AnchorLeft;
	public bool CenterX;
	public bool CenterY;
	public AmountType AnchorOffsetAmountType;
	public Vector2 AnchorOffsetAmount;
	
	//fixed position for specific screen ratios
	public bool UseRatioOverride;
	/// <summary>
	/// These replace AnchorOffsetAmount when UseRatioOverride is set and the screen's aspect ratio
	/// matches, and they are read under the same AnchorOffsetAmountType.
	/// </summary>
	public Vector2 position4_3;
	public Vector2 position3_2;
	public Vector2 position16_9;

	public bool ScaleFullX;
	public bool ScaleFullY;
	/// <summary>
	/// When set, ScaleFullX, ScaleFullY and ScaleFullAmount.y are ignored: the width becomes
	/// ScaleFullAmount.x of the screen and the height keeps the texture's proportions.
	/// </summary>
	public bool ScaleFullProportionally;
	public Vector2 ScaleFullAmount = new Vector2(1, 1);
	
	protected float minAtScreenHeight = 384f;
	protected float maxAtScreenHeight = 1536f;
	protected float minFactor = 0.5f;
	protected float maxFactor = 1.0f;
	protected float scaleFactor;

	protected GUITexture thisGUItex;

	protected float ScreenWidth;
	protected float ScreenHeight;

	//------------------------------------------------------------


	public virtual void Awake()
	{
		GetGUIComponent();

		//force z = 0, rotation = 0 on start/awake
		if(transform.parent != null)	transform.position = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.position.z);
		else							transform.position = new Vector3(0, 0, transform.position.z);
		
		Vector3 angles = new Vector3(0,0,0);
		Quaternion temp = transform.rotation;
		temp.eulerAngles = angles;
		transform.rotation = temp;


		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

		ScaleIt();
		PositionIt();
	}

	//------------------------------------------------------------


	protected virtual void GetGUIComponent()
	{
		thisGUItex = (GUITexture)GetComponent(typeof(GUITexture));

		// Reset the inset to the texture's own pixel size so that the scaling which follows starts
		// from native dimensions.
		int newWidth = thisGUItex.texture.width;
		Rect inset = thisGUItex.pixelInset;
		inset.width = newWidth;
		thisGUItex.pixelInset = inset;

		int newHeight = thisGUItex.texture.height;
		inset = thisGUItex.pixelInset;
		inset.height = newHeight;
		thisGUItex.pixelInset = inset;
	}
	
	
	//------------------------------------------------------------


	protected virtual void PositionIt()
	{
		float xOffset = 0;
		float yOffset = 0;

		float xAnchor = AnchorOffsetAmount.x;
		float yAnchor = AnchorOffsetAmount.y;

		if(UseRatioOverride)
		{
			// Width over height times ten, truncated: 1024x768 gives 13.33, so 13 picks
			// position4_3; 1920x1080 gives 17.77, so 17 picks position16_9; any other ratio falls
			// back to AnchorOffsetAmount.
			float ratio = (float)ScreenWidth / ScreenHeight * 10;
			int easyRatio = (int)ratio;

			if(easyRatio == 13)	//1.333 == 1.3333 ~= 13.33
			{
				xAnchor = position4_3.x;
				yAnchor = position4_3.y;
			}
			else if(easyRatio == 15)	//1.5 == 1.5 = 15.0
			{
				xAnchor = position3_2.x;
				yAnchor = position3_2.y;
			}
			else if(easyRatio == 17)	//1.778 1.777 == 17.77
			{
				xAnchor = position16_9.x;
				yAnchor = position16_9.y;
			}
			else
			{
				xAnchor = AnchorOffsetAmount.x;
				yAnchor = AnchorOffsetAmount.y;
			}
		}

		//calculate offset
		if(AnchorOffsetAmountType == AmountType.Pixel)
		{
			xOffset = xAnchor * GetScaleFactor();
			yOffset = yAnchor * GetScaleFactor();
		}
		else if(AnchorOffsetAmountType == AmountType.Percent)
		{
			xOffset = ScreenWidth * xAnchor;
			yOffset = ScreenHeight * yAnchor;
		}

		// Anchors run in this order and each one overwrites its axis, so the last one set wins: on
		// y, CenterY beats AnchorBottom, which beats AnchorTop; on x, CenterX beats AnchorLeft,
		// which beats AnchorRight.
		if(AnchorTop)
		{
			// Subtracting the height keeps the texture's top edge yOffset pixels below the top of
			// the screen.
			float newY = ScreenHeight - thisGUItex.pixelInset.height - yOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.y = newY;
			thisGUItex.pixelInset = temp;
		}

		if(AnchorRight)
		{
			float newX = ScreenWidth - thisGUItex.pixelInset.width - xOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.x = newX;
			thisGUItex.pixelInset = temp;
		}

		if(AnchorBottom)
		{
			float newY = yOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.y = newY;
			thisGUItex.pixelInset = temp;
		}

		if(AnchorLeft)
		{
			float newX = xOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.x = newX;
			thisGUItex.pixelInset = temp;
		}

		if(CenterX)
		{
			float newX = (ScreenWidth * 0.5f) - (thisGUItex.pixelInset.width * 0.5f) + xOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.x = newX;
			thisGUItex.pixelInset = temp;
		}
		if(CenterY)
		{
			float newY = (ScreenHeight * 0.5f) - (thisGUItex.pixelInset.height * 0.5f) + yOffset;
			Rect temp = thisGUItex.pixelInset;
			temp.y = newY;
			thisGUItex.pixelInset = temp;
		}
	}


	//------------------------------------------------------------

	protected virtual void ScaleIt()
	{
		if(ScaleFullProportionally == true)
		{
			float prefWidth = ScreenWidth * ScaleFullAmount.x;
			
			float scaleFactor = 0;
			float width = thisGUItex.pixelInset.width;
			float height = thisGUItex.pixelInset.height;
			
			
			// The width ratio is reused for the height: a 512x256 texture on a 1024-wide screen
			// with amount 1 becomes 1024x512.
			scaleFactor = prefWidth / width;
			
			
			float newWidth = prefWidth;
			Rect temp = thisGUItex.pixelInset;
			temp.width = newWidth;
			thisGUItex.pixelInset = temp;
			
			
			float newHeight = height * scaleFactor;
			temp = thisGUItex.pixelInset;
			temp.height = newHeight;
			thisGUItex.pixelInset = temp;
		}
		else
		{
			if(ScaleFullX == true)
			{
				float newWidth = ScreenWidth * ScaleFullAmount.x;
				Rect temp = thisGUItex.pixelInset;
				temp.width = newWidth;
				thisGUItex.pixelInset = temp;
			}
			else
			{
				// Native width times the screen-height factor, for example 0.667 on a screen 768
				// pixels high.
				float newWidth = thisGUItex.pixelInset.width * GetScaleFactor();
				Rect temp = thisGUItex.pixelInset;
				temp.width = newWidth;
				thisGUItex.pixelInset = temp;
			}

			if(ScaleFullY == true)
			{
				float newHeight = ScreenHeight * ScaleFullAmount.y;
				Rect temp = thisGUItex.pixelInset;
				temp.height = newHeight;
				thisGUItex.pixelInset = temp;
			}
			else
			{
				float newHeight = thisGUItex.pixelInset.height * GetScaleFactor();
				Rect temp = thisGUItex.pixelInset;
				temp.height = newHeight;
				thisGUItex.pixelInset = temp;
			}
		}
	}

	//------------------------------------------------------------


	protected virtual float GetScaleFactor()
	{
		// Computed on the first call and cached, so a later change of Screen.height does not alter
		// it. At height 768, InverseLerp gives (768-384)/1152 = 0.333 and Lerp gives 0.5 +
		// 0.5*0.333 = 0.667; heights at or below 384 give 0.5, and heights at or above 1536 give
		// 1.0.
		if(scaleFactor == 0)
		{
			//get percentage of screen height where: 0 = min resolution height; 1 = max res height
			float percent = Mathf.InverseLerp(minAtScreenHeight, maxAtScreenHeight, (float)Screen.height);

			//get scaled factor based off percentage of current screen height and desired min/max factors
			scaleFactor = Mathf.Lerp(minFactor, maxFactor, percent);
		}

		return scaleFactor;
	}

}

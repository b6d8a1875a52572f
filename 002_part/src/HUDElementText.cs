using UnityEngine;

/// <summary>
/// Places a GUIText by anchors, offsets and screen shape, and sizes its font from the screen
/// height. Everything is computed once, at Awake or when Init is called again.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUIText))]
[ExecuteInEditMode]
public class HUDElementText : MonoBehaviour {


	public enum AmountType {
		Pixel = 0,
		Percent = 1,
	}


	//CLASS VARIABLES

	//keeps the text fixed to a screen location
	public bool AnchorTop;
	public bool AnchorRight;
	public bool AnchorBottom;
	public bool AnchorLeft;

	//keeps the text centered horizontally or vertically on the screen
	public bool CenterX;
	public bool CenterY;

	//pixel offset or percent of screen size to use to position (how far from a corner to anchor)
	public AmountType AnchorOffsetAmountType;
	public Vector2 AnchorOffsetAmount;

	//fixed position for specific screen ratios
	public bool UseRatioOverride;
	public Vector2 position4_3;
	public Vector2 position3_2;
	public Vector2 position16_9;

	//scales the height of the gui to fit the set percentage of the screen height
	public bool ScaleFullX;
	public bool ScaleFullY;
	public Vector2 ScaleFullAmount = new Vector2(1, 1);

	//basic percent scale control
	public float minFontSize = 50f;
	public float maxFontSize = 100f;

	//at what screen height is the min/max scaling used
	protected float minAtScreenHeight = 384f;
	protected float maxAtScreenHeight = 1536f;

	//min/max percent relative to screen dimensions to which to scale
	protected float minFactor = 0.5f;
	protected float maxFactor = 1.0f;
	

	protected GUIText thisGUItex;
	protected float scaleFactor;
	protected Rect textRect;


	/// <summary>
	/// Screen size is cached at Awake, so a later resize is not followed until Init runs again with
	/// a fresh Awake.
	/// </summary>
	protected float ScreenWidth;
	protected float ScreenHeight;

	//------------------------------------------------------------


	public virtual void Awake()
	{
		GetGUIComponent();

		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

		// GetGUIComponent must run first, because Init writes through thisGUItex.
		Init();
	}

	//------------------------------------------------------------


	public virtual void Init()
	{
		//force z = 0, rotation = 0 on start/awake
		if(transform.parent != null)	transform.position = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.position.z);
		else							transform.position = new Vector3(0, 0, transform.position.z);
		
		Vector3 angles = new Vector3(0,0,0);
		Quaternion temp = transform.rotation;
		temp.eulerAngles = angles;
		transform.rotation = temp;


		// ScaleIt must come before PositionIt, because positioning reads textRect, which is only
		// measured after the font size is set.
		ScaleIt();
		PositionIt();
	}


	//------------------------------------------------------------


	protected virtual void GetGUIComponent()
	{
		thisGUItex = (GUIText)GetComponent(typeof(GUIText));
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
			// Width over height times ten, truncated; 1024x768 gives 13, 960x640 gives 15 and
			// 1920x1080 gives 17. Any other shape keeps AnchorOffsetAmount.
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
			// Pixel offsets shrink with the screen; at a height of 960 the factor is 0.75, so an
			// offset of 20 becomes 15.
			xOffset = xAnchor * GetScaleFactor();
			yOffset = yAnchor * GetScaleFactor();
		}
		else if(AnchorOffsetAmountType == AmountType.Percent)
		{
			// Percent amounts are fractions, so 0.1 on a 1024-wide screen gives 102.4 pixels.
			xOffset = ScreenWidth * xAnchor;
			yOffset = ScreenHeight * yAnchor;
		}

		// Each anchor overwrites the axis set by an earlier one, so when flags clash on an axis
		// the later block wins (Center over Left over Right, Bottom over Top).
		if(AnchorTop)
		{
			// GUIText pixel y grows upward, so the top anchor subtracts the text height and the
			// offset from the screen height.
			float newY = ScreenHeight - textRect.height - yOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.y = newY;
			thisGUItex.pixelOffset = tempOffset;
		}

		if(AnchorRight)
		{
			float newX = ScreenWidth - textRect.width - xOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.x = newX;
			thisGUItex.pixelOffset = tempOffset;
		}

		if(AnchorBottom)
		{
			float newY = yOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.y = newY;
			thisGUItex.pixelOffset = tempOffset;
		}

		if(AnchorLeft)
		{
			float newX = xOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.x = newX;
			thisGUItex.pixelOffset = tempOffset;
		}

		if(CenterX)
		{
			// Centering adds the offset instead of subtracting it, so a positive amount moves the
			// text right or up from the centre.
			float newX = (ScreenWidth * 0.5f) - (textRect.width * 0.5f) + xOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.x = newX;
			thisGUItex.pixelOffset = tempOffset;
		}
		if(CenterY)
		{
			float newY = (ScreenHeight * 0.5f) - (textRect.height * 0.5f) + yOffset;
			Vector2 tempOffset = thisGUItex.pixelOffset;
			tempOffset.y = newY;
			thisGUItex.pixelOffset = tempOffset;
		}
	}


	//------------------------------------------------------------


	protected virtual void ScaleIt()
	{
		thisGUItex.fontSize = (int)GetFontSize();

		// The text is measured after the font change so that the anchors use the new size.
		textRect = thisGUItex.GetScreenRect();
	}

	//------------------------------------------------------------

	protected virtual float GetFontSize()
	{
		int fontSize = 0;

		// Always true, since fontSize was just set to 0; the size is recomputed on every call.
		if(fontSize == 0)
		{
			//get percentage of screen height where: 0 = min resolution height; 1 = max res height
			float percent = Mathf.InverseLerp(minAtScreenHeight, maxAtScreenHeight, (float)Screen.height);

			//get scaled factor based off percentage of current screen height and desired min/max factors
			fontSize = (int)(Mathf.Lerp(minFontSize, maxFontSize, percent));
			fontSize = (int)(fontSize <= maxFontSize ? fontSize : maxFontSize);	//trim to max size
			fontSize = (int)(fontSize >= minFontSize ? fontSize : minFontSize);	//trim to min size
		}

		return fontSize;
	}


	//------------------------------------------------------------

	public virtual float GetScaleFactor()
	{
		// Computed once and cached; a factor that is truly 0 would be recomputed on every call.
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

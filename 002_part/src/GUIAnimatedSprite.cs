/*
 * Shows a sprite sheet one frame at a time with immediate-mode GUI, scaled to the screen width.
 * Awake works out the scale and the frame size. Update moves to the next frame once each speed
 * interval has passed. OnGUI draws the whole scaled sheet inside a group the size of one frame,
 * offset so that only the current frame is visible.
 */
using UnityEngine;

// This script uses Unity GUI to animate a sprite sheet
[System.Serializable]
public class GUIAnimatedSprite : MonoBehaviour {

    public Texture2D texture;
    public float XNum;
    public float YNum;
    public float speed;
    public float ScaleAmount;
    public Vector2 position;
    private float spriteWidth;
    private float spriteHeight;
    
   	protected float minAtScreenHeight;
    protected float maxAtScreenHeight;
	protected float minFactor;
    protected float maxFactor;
	protected float scaleFactor;
	
    private Rect textureCrop;
    private float curPosition;
    private float startTime;
    
    public GUIAnimatedSprite()
    {
    	speed = 0.5f;
    	ScaleAmount = 0.5f;
    	position = new Vector2(0, 0);
    	minAtScreenHeight = 384;
    	maxAtScreenHeight = 1536;
    	minFactor = .5f;
    	maxFactor = 1;
    	textureCrop = new Rect(0,0,0,0);
    }

    public virtual void Awake ()
    {
    	// For example, a screen 1024 wide with ScaleAmount 0.5 gives Round(512) / 100 = 5.12.
    	scaleFactor = Mathf.Round(Screen.width * ScaleAmount) / 100;
    	Setup();
    	startTime = Time.time;	
    }

    public virtual void Setup ()
    {
        // Frame size in scaled pixels: a 512x256 sheet with XNum 4, YNum 2 and scale 1 gives
        // 128x128 frames.
        spriteWidth  = texture.width/XNum * scaleFactor;
        spriteHeight = texture.height/YNum * scaleFactor;
        textureCrop.width = spriteWidth;
        textureCrop.height = spriteHeight;
	}
	
	public virtual void NextFrame ()
	{
		textureCrop.x += spriteWidth;
        // Moves right along a row, then wraps to the next row at the scaled sheet width, and back
        // to the top after the last row.
        if (textureCrop.x < Mathf.Floor(texture.width * scaleFactor)) return;
        textureCrop.x = 0;
    
        textureCrop.y += spriteHeight;
        // ternary shortcut, if the test is true, return the first value
        // if false return the value after the colon
        textureCrop.y = ( textureCrop.y < Mathf.Floor(texture.height * scaleFactor)) ? textureCrop.y : 0;
	}
	
	public virtual void Update ()
	{
		if(Time.time > startTime + speed){
			startTime = Time.time;
            NextFrame();
        }

	}

    public virtual void OnGUI ()
    {
        // Transform x and y act as screen fractions: 0 puts the frame at the left or top edge, 1
        // at the right or bottom.
        GUI.BeginGroup(new Rect(transform.position.x * (Screen.width - spriteWidth), transform.position.y * (Screen.height - spriteHeight), textureCrop.width, textureCrop.height));
        GUI.DrawTexture(new Rect(-textureCrop.x, -textureCrop.y, texture.width * scaleFactor, texture.height * scaleFactor), texture, ScaleMode.StretchToFill, true, 0);
        GUI.EndGroup();
    }
}

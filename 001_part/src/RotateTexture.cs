using UnityEngine;

[ExecuteInEditMode]
public class RotateTexture : MonoBehaviour 
{
		
	public Texture2D texture;
	public float angle;
	
	private Rect   rect;
	private Vector2 pivot;
	
	private Vector2 size = new Vector2 (128.0f, 128.0f);
	private Vector2 pos  = new Vector2 (0.0f,0.0f);
	
	void Start () 
	{
		// Size and position come from the GUITexture's rect on screen, turned to the top-down GUI
		// space; the GUITexture is then hidden so only the rotated copy shows.
		Rect screenRect = guiTexture.GetScreenRect();
		size = new Vector2(screenRect.width, screenRect.height);
		pos  = new Vector2(screenRect.x, Screen.height - screenRect.yMax);
		
		guiTexture.enabled = false;
		
		UpdateSettings();
	}

	void FixedUpdate () 
	{
		angle++;
		// Wraps the angle, so 359 + 1 becomes 0.
		angle = angle % 360;
		UpdateSettings();
	}

	void UpdateSettings () 
	{
		
		rect = new Rect (pos.x, pos.y, size.x, size.y);
		
		pivot = new Vector2(rect.xMin + (rect.width * 0.5f), rect.yMin + (rect.height * 0.5f));
		
	}
	
	void OnGUI () 
	{
		if (Application.isEditor)
		{
			UpdateSettings();
		}
		
		Matrix4x4 guiMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, pivot);
		GUI.depth = -1;
		GUI.DrawTexture(rect, texture);
		// Restoring the saved matrix undoes the rotation so GUI drawn after this is not rotated
		// too.
		GUI.matrix = guiMatrix;
	}

}

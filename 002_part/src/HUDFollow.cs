/*
 * Each frame, moves this object to the main camera's viewport position of a target. Optionally it
 * clamps that position inside a border and swaps the marker texture for an edge icon showing which
 * side the target lies off. The camera is looked up once in Start, so if there is no main camera
 * then, Update does nothing.
 */
using UnityEngine;


[System.Serializable]
public class HUDFollow : MonoBehaviour {

	public Transform target;
	public bool clampToScreen;
	public float clampBorderSize;
	public GUITexture GUITexturePath;
	public Texture Icon;
	public Texture IconTop;
	public Texture IconBottom;
	public Texture IconLeft;
	public Texture IconRight;
	
	
	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;


	public virtual void Start()
	{
		thisTransform = transform;
		
		//get camera
		cam = Camera.main;
		if(cam != null)	camTransform = cam.transform;
	}


	public virtual void Update()
	{
		if(target != null && camTransform != null)
		{
			if(clampToScreen)
			{
				Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
				// Forcing the point at least one unit in front of the camera keeps targets behind
				// it from projecting mirrored.
				relativePosition.z = Mathf.Max(relativePosition.z, 1.0F);
				thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition));
				
				thisTransform.position = new Vector3(
					Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize),
					Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize),
					thisTransform.position.z);
				

				// Mathf.Clamp returns the bound exactly, so equality detects the low edges, while
				// the high edges use a 0.99 threshold. Left takes priority, then right, top and
				// bottom.
				bool atMinScreenLeft	= thisTransform.position.x == clampBorderSize;
				bool atMaxScreenRight	= thisTransform.position.x >= 0.99f - clampBorderSize;
				bool atMinScreenBottom	= thisTransform.position.y == clampBorderSize;
				bool atMaxScreenTop		= thisTransform.position.y >= 0.99f - clampBorderSize;

				if(atMinScreenLeft)			GUITexturePath.texture = IconLeft;
				else if(atMaxScreenRight)	GUITexturePath.texture = IconRight;
				else if(atMaxScreenTop)		GUITexturePath.texture = IconTop;
				else if(atMinScreenBottom)	GUITexturePath.texture = IconBottom;
				else						GUITexturePath.texture = Icon;
			}
			else
			{
				thisTransform.position = cam.WorldToViewportPoint(target.position);
			}
		}
	}

}

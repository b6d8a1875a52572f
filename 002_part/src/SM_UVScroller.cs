/*
 * Scrolls the main texture offset of one material slot by speedX and speedY units per second; by
 * default it scrolls vertically only.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour {

	public int targetMaterialSlot;
	public float speedY;
	public float speedX;
	private float timeWentX;
	private float timeWentY;

	public SM_UVScroller()
	{
		speedY = 0.5f;
	}
	
	new void Start () {
	
	}
	
	new void Update () {

		timeWentY += Time.deltaTime * speedY;
		timeWentX += Time.deltaTime * speedX;
		// targetMaterialSlot must be a valid index into renderer.materials.
		renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}
}

/*
 * Picks a random background texture by name from Resources under "Textures/LoadingScreens/", then
 * slides the loading icon from y -1 up to y 0 over one second, after half a second.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScreen : MonoBehaviour {

	public GameObject bgObject;
	public string[] textureNameArray;
	public GameObject loadingIcon;

	public virtual void Start ()
	{
		float randBG = Mathf.Round(Random.Range(0f, (float)(textureNameArray.Length - 1)));
		bgObject.guiTexture.texture = (Texture) Resources.Load("Textures/LoadingScreens/" + textureNameArray[(int)randBG]);
		
		Vector3 iconPos = loadingIcon.transform.position;
		iconPos.y = -1;
		loadingIcon.transform.position = iconPos;
		iTween.MoveTo(loadingIcon.gameObject, iTween.Hash("y", 0, "time", 1, "delay", .5f));
	}

}

/*
 * On start, creates the level page prefab for the currently selected world and parents it under
 * this object.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectNavigator : MonoBehaviour {
	public string BasePath;
	
	public string[] LevelPagePath;
	
	//CONSTRUCTOR: LevelSelectNavigator
	public LevelSelectNavigator(){
		BasePath = "Prefabs/GUI/LevelSelect/";
	}

	// Use this for initialization
	public virtual void Start () {
		LoadLevelPage(GameData.GetCurrentSelectedWorld());
	}
	
	//FUNCTION: LoadLevelPage
	public virtual void  LoadLevelPage ( int _num  ){
		// _num must be a valid index into LevelPagePath. The prefab loads from Resources under
		// BasePath.
		GameObject CurLevelPage = (GameObject)Instantiate(Resources.Load(BasePath + LevelPagePath[_num]),new Vector3(1, 0, 0), Quaternion.identity);
		CurLevelPage.transform.parent = transform;
	}
}

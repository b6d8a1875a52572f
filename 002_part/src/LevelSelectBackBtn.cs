using UnityEngine;

[System.Serializable]
public class LevelSelectBackBtn : TouchGUIObject {
		
		private MenuNavigator TheMenuNavigator;
	
	//CONSTRUCTOR: LevelSelectBackBtn
	public LevelSelectBackBtn(){

	}

		// Use this for initialization
	public override void Start () {
		GameObject MenuNavigatorTxt = GameObject.FindWithTag("MenuNavigator");
		// With no MenuNavigator in the scene, TheMenuNavigator stays null and a tap throws.
		if(MenuNavigatorTxt != null)
			TheMenuNavigator = (MenuNavigator)MenuNavigatorTxt.GetComponent(typeof(MenuNavigator));
	}

	public override void Tapped(){
		base.Tapped(); //need this to access GUIStatus variable
		// This goes back to the world list rather than to an earlier page.
		TheMenuNavigator.ShowWorldSelect();
	}
}

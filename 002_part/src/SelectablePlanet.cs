using UnityEngine;
/// <summary>
/// World entry in PlanetSelectionList; it carries the unlock state and the animation of its planet,
/// banner and play button.
/// </summary>
public class SelectablePlanet : TouchGUIObject
{
	/// <summary>
	/// "null" marks an unset world ID.
	/// </summary>
	public string WorldID="null";
	public string WorldName="null";
	public bool isUnlocked;
	public bool isSelected;
	public GameObject banner;
	public GameObject planet;
	public GameObject playBtn;
	private int itemNum;
	private MenuNavigator menuNavigator;
	//drag stuff
	private float offsetAmount=0.05F;
	//====================================================
	public virtual void Setup()
	{
		GameObject foundObject=UnityEngine.GameObject.FindWithTag("MenuNavigator");
		if(foundObject!=null) menuNavigator=(MenuNavigator)foundObject.GetComponent(typeof(MenuNavigator));
		else Debug.LogError("ERROR: No Menu Navigator!");
		// WorldID is the storage key for the unlock flag.
		if(WorldID=="null") Debug.LogError("Item ID set to null, please fix");
		isUnlocked=false;
		checkUnlocked();
		checkSelected();
	}
	public virtual int getItemNum()
	{
		return itemNum;
	}
	public virtual void setItemNum(int _num)
	{
		itemNum=_num;
	}
	//logic to see if this item is unlocked from user storage
	private void checkUnlocked()
	{
		if(WorldID!="null")
		{
			// A world is unlocked only when the stored value is 1.
			int getUnlocked=PlayerPrefsZALNOLIA.getInt(WorldID);
			if(getUnlocked==1)
			{
				isUnlocked=true;
			}
		}
	}
	public virtual void checkSelected()
	{
	}
	//called when you want to unlock this item
	public virtual void SetUnlocked()
	{
		isUnlocked=true;
		PlayerPrefsZALNOLIA.setInt(WorldID,1);
	}
	//called when you want to show this item as selected
	public virtual void SetSelected()
	{
		isSelected=true;
	}
	//called when you want to show this item as NOT selected
	public virtual void SetNotSelected()
	{
		isSelected=false;
		// Reloads the unlock flag so a world unlocked elsewhere shows up when its selection is
		// cleared.
		checkUnlocked();
	}
	//called when the user selects the sprite
	public virtual void Selected()
	{
		// Locked or already-selected worlds ignore taps.
		if(isUnlocked && isSelected==false)
		{
			SetSelected();
			//keep track of selected items
			transform.parent.SendMessage("SetupSelectedItem",itemNum);
		}
	}
	//=====================================//
	//planet ani moves
	public virtual void SetTop()
	{
		iTween.MoveTo(planet,iTween.Hash("y",1,"time",1,"islocal",true));
		iTween.MoveTo(banner,iTween.Hash("y",-0.25F,"time",1,"islocal",true));
		// The play button is optional per planet.
		if(playBtn)
		{
			iTween.MoveTo(playBtn,iTween.Hash("y",1,"time",1.5F,"islocal",true));
		}
	}
	public virtual void SetBottom()
	{
		iTween.MoveTo(planet,iTween.Hash("y",-1,"time",1,"islocal",true));
		iTween.MoveTo(banner,iTween.Hash("y",0.25F,"time",1,"islocal",true));
		if(playBtn)
		{
			iTween.MoveTo(playBtn,iTween.Hash("y",-1,"time",1.5F,"islocal",true));
		}
	}
	public virtual void SetMiddle()
	{
		iTween.MoveTo(planet,iTween.Hash("y",0,"time",1,"islocal",true));
		iTween.MoveTo(banner,iTween.Hash("y",0,"time",1,"islocal",true));
		if(playBtn)
		{
			iTween.MoveTo(playBtn,iTween.Hash("y",0,"time",1.5F,"islocal",true));
		}
	}
}

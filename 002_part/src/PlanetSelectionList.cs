/*
 * Works like the item list but for planets. At Start it restores the saved world, and after each
 * scroll it tells the MenuNavigator which planet index is centred. SetArrowVisibility also sends
 * the neighbouring planets their slots. The centred planet animates to the middle, and the ones
 * above and below animate to the top and bottom.
 */
using UnityEngine;
public class PlanetSelectionList : MonoBehaviour
{
	public SelectablePlanet[] itemList;
	public GameObject upArrow;
	public GameObject downArrow;
	private int curPos;
	private MenuNavigator theMenuNavigator;
	//==========================
	public virtual void Start()
	{
		GameObject findMenuNav=UnityEngine.GameObject.FindWithTag("MenuNavigator");
		if(findMenuNav!=null) theMenuNavigator=(MenuNavigator)findMenuNav.GetComponent(typeof(MenuNavigator));
		int iCount=0;
		foreach(SelectablePlanet items in itemList)
		{
			Vector3 incPos=items.transform.position;
			incPos.y=-iCount;
			items.transform.position=incPos;
			items.setItemNum(iCount);
			items.Setup();
			iCount++;
		}
		// If no item matches the stored index, nothing is selected and the list stays at index 0.
		SetupSelectedItem(PlayerPrefsZALNOLIA.getInt("WorldSelected"));
		SetArrowVisibility();
	}
	//logic to determines if the up and down arrows show up for the list
	public virtual void SetArrowVisibility()
	{
		int posInt=Mathf.Abs(curPos);
		if(posInt==0)
		{
			upArrow.SetActive(false);//turn off up btn
			downArrow.SetActive(true);
			// At index 0 the item below is addressed, so the list needs at least two planets.
			itemList[posInt].SendMessage("SetMiddle");
			itemList[posInt+1].SendMessage("SetBottom");
		}
		else if(posInt==itemList.Length-1)
		{
			upArrow.SetActive(true);
			downArrow.SetActive(false);//turn off down btn
			itemList[posInt].SendMessage("SetMiddle");
			itemList[posInt-1].SendMessage("SetTop");
		}
		else
		{
			upArrow.SetActive(true);
			downArrow.SetActive(true);
			itemList[posInt+1].SendMessage("SetBottom");
			itemList[posInt].SendMessage("SetMiddle");
			itemList[posInt-1].SendMessage("SetTop");
		}
	}
	public virtual void SetupSelectedItem(int num)
	{
		int itemNum=0;foreach(SelectablePlanet items in itemList)
		{
			itemNum=items.getItemNum();
			if(itemNum==num)//is selected item
			{
				items.SetSelected();
				ScrollTo(itemNum);
			}
			else
			{
				items.SetNotSelected();
			}
		}
	}
	public virtual void Down()
	{
		int posInt=Mathf.Abs(curPos);
		if(posInt!=itemList.Length-1)
		{
			// Moving down makes curPos more negative; curPos -1 becomes -2, and SetWorld then
			// reports planet 2.
			curPos=curPos-1;
			ScrollToCurPos();
		}
		else
		{
			ResetScrollPosition();
		}
	}
	public virtual void Up()
	{
		int posInt=Mathf.Abs(curPos);
		if(posInt!=0)
		{
			curPos=curPos+1;
			ScrollToCurPos();
		}
		else
		{
			ResetScrollPosition();
		}
	}
	public virtual void ScrollTo(int num)
	{
		curPos=-num;
		ScrollToCurPos();
	}
	public virtual void ScrollToCurPos()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
		SetArrowVisibility();
		SetWorld();
	}
	public virtual void ResetScrollPosition()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
		SetArrowVisibility();
		SetWorld();
	}
	//logic to tell Menu Navigator which world was selected
	public virtual void SetWorld()
	{
		int posInt=Mathf.Abs(curPos);
		theMenuNavigator.SetSelectedPlanet(posInt);
	}
}

/*
 * Lays out SelectableItems one unit apart vertically and scrolls by tweening this object, so that
 * the item at index -curPos sits at the origin. curPos is zero or negative. Down lowers it by one
 * and Up raises it by one. At either end they only re-tween to the current spot, which snaps back
 * a drag. Arrows are updated after every move.
 */
using UnityEngine;
public class ItemSelectionList : MonoBehaviour
{
	public SelectableItem[] itemList;
	public GameObject upArrow;
	public GameObject downArrow;
	private int curPos;
	private int unlockedCount;
	//=====================================//
	public virtual void Start()
	{
		int iCount=0;
		foreach(SelectableItem items in itemList)
		{
			Vector3 incPos=items.transform.position;
			// Item i is placed at world y = -i, so whole-unit scroll steps line the items up.
			incPos.y=-iCount;
			items.transform.position=incPos;
			items.setItemNum(iCount);
			items.Setup();
			iCount++;
		}
		SetArrowVisibility();
	}
	public virtual void SetArrowVisibility()
	{
		// curPos never goes positive, so its absolute value is the centred item's index; curPos -2
		// means item 2.
		int posInt=Mathf.Abs(curPos);
		if(posInt==0)
		{
			upArrow.SetActive(false);//turn off up btn
			downArrow.SetActive(itemList.Length > 1);
		}
		else if(posInt==itemList.Length-1)
		{
			upArrow.SetActive(true);
			downArrow.SetActive(false);//turn off down btn
		}
		else
		{
			upArrow.SetActive(true);
			downArrow.SetActive(true);
		}
	}
	public virtual void SetupSelectedItem(int num)
	{
		int itemNum=0;
		foreach(SelectableItem items in itemList)
		{
			itemNum=items.getItemNum();
			if(itemNum==num)//is selected item
			{
				items.SetSelected();
				// Only the matching item scrolls into view; every other item resets to its equip
				// or purchase look.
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
			curPos=curPos-1;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
			SetArrowVisibility();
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
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
			SetArrowVisibility();
		}
		else
		{
			ResetScrollPosition();
		}
	}
	public virtual void ScrollTo(int num)
	{
		curPos=-num;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
		SetArrowVisibility();
	}
	public virtual void ResetScrollPosition()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0, -curPos, 0), "time",1,"islocal",true));
		SetArrowVisibility();
	}
	//=====================================//
	public virtual void AddCountUnlocked()
	{
		// Counts each unlock reported by a child item, and the running total, not a step, is sent
		// for the list named by this object.
		unlockedCount++;
		if(transform.name=="CharacterSelect")
		{
			AchievementTracker.TrackAchievementSet("Coterie Collector", unlockedCount);//increment count for skins
		}
		else if(transform.name=="MeleeWeaponsSelect")
		{
			AchievementTracker.TrackAchievementSet("Carney Cultery", unlockedCount);//increment count for melee weapons
		}
		else if(transform.name=="ProjectileWeaponsSelect")
		{
			AchievementTracker.TrackAchievementSet("Locked & Loaded", unlockedCount);//increment count for projectile weapons
		}
	}
	//=====================================//
}

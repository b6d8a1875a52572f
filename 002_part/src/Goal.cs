/*
 * Tracks progress toward collecting a number of items and announces the goal once it is done.
 * CheckProgress looks up a TrackedObject by name through GoalTracker and copies its amount when it
 * rises. Each rise is shown as progress, and reaching AmountNeeded triggers GoalComplete. The
 * isComplete flag stops any further checks or banners. Awake keeps the object alive across scene
 * loads and logs an error for any name left at the "null" string set by the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class Goal : MonoBehaviour
{
	public string GoalRefName;
	public string CompletedMessage;
	public string TrackedObjectsRefName;
	public int AmountCollected;
	public int AmountNeeded;
	public int RewardCoins;
	public bool isComplete;
	private TrackedObject TrackedObjectPath;
	
	public Goal()
	{
		GoalRefName = "null";
		CompletedMessage = "Not Set";
		TrackedObjectsRefName = "null";
		AmountNeeded = 1;
	}
	
	
	public virtual void Start()
	{
		isComplete = false;
	}
	
	
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		if (GoalRefName == "null")
		{
			Debug.LogError("GOAL'S REF NAME NOT UNIQUELY SET! PLEASE FIX IN UNITY INSPECTOR!");
		}
		if (TrackedObjectsRefName == "null")
		{
			Debug.LogError("A CURRENT GOAL HAS NO ITEM TO TRACK! PLEASE FIX IN UNITY INSPECTOR!");
		}
	}
	
	
	public virtual void CheckProgress(GameObject fromObject)
	{
		if (!isComplete)
		{
			// The lookup is cached after it first succeeds and is retried on every call while it
			// returns null.
			if (TrackedObjectPath == null)
			{
				TrackedObjectPath = GoalTracker.GetTrackedObject(TrackedObjectsRefName);
			}
			if (TrackedObjectPath != null)
			{
				int objectAmount = TrackedObjectPath.amount;
				// The count only moves up. With amount 3, AmountCollected 2 and AmountNeeded 3,
				// progress shows 3 of 3 and then the goal completes.
				if (objectAmount > AmountCollected)
				{
					AmountCollected = objectAmount;
					GoalProgress(fromObject);
					if (AmountCollected >= AmountNeeded)
					{
						GoalComplete(fromObject);
					}
				}
			}
		}
	}
	
	
	public virtual void GoalComplete(GameObject fromObject)
	{
		if (!isComplete)
		{
			isComplete = true;
			GoalTracker.ShowPopupTitleBanner(CompletedMessage);
		}
	}
	
	
	public virtual void GoalProgress(GameObject fromObject)
	{
		GoalTracker.ShowProgress(fromObject, AmountCollected, AmountNeeded);
	}
	
	public virtual void Initiate()
	{
		
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the level's main and side goals and the counts of everything tracked by name. Each Track
/// lets the goals check their progress, and the GameMaster is told of the win once every main goal
/// is complete.
/// </summary>
public static class GoalTracker
{
	private static ArrayList MainGoals = new ArrayList();
	private static ArrayList SideGoals = new ArrayList();
	private static ArrayList TrackedObjects = new ArrayList();
	
	#region Goal Setup
	
	/// <summary>
	/// Each goal prefab is instantiated; the goal objects outlive the scene load (Goal.Awake) until
	/// Reset destroys them.
	/// </summary>
	public static void SetupMainGoals(GameObject[] goals)
	{
		foreach(GameObject goal in goals)
			MainGoals.Add(CreateGoal(goal));
	}
	
	public static void SetupSideGoals(GameObject[] goals)
	{
		foreach(GameObject goal in goals)
			SideGoals.Add(CreateGoal(goal));
	}
	
	private static Goal CreateGoal(GameObject goalPrefab)
	{
		GameObject goalObj = (GameObject)Object.Instantiate(goalPrefab, Vector3.zero, Quaternion.identity);
		return (Goal)goalObj.GetComponent(typeof(Goal));
	}
	
	public static void InitiateGoals()
	{
		foreach(Goal goal in MainGoals) goal.Initiate();
		foreach(Goal goal in SideGoals) goal.Initiate();
	}
	
	/// <summary>
	/// Destroys the goal objects and clears all counts, ready for a new level.
	/// </summary>
	public static void Reset()
	{
		foreach(Goal goal in MainGoals) if(goal != null) Object.Destroy(goal.gameObject);
		foreach(Goal goal in SideGoals) if(goal != null) Object.Destroy(goal.gameObject);
		
		MainGoals.Clear();
		SideGoals.Clear();
		TrackedObjects.Clear();
	}
	
	#endregion Goal Setup
	
	#region Tracking
	
	/// <summary>
	/// Counts one more of refName, then lets every goal check its progress.
	/// </summary>
	public static void Track(string refName, GameObject fromObject)
	{
		GetTrackedObject(refName).amount++;
		
		foreach(Goal goal in MainGoals) goal.CheckProgress(fromObject);
		foreach(Goal goal in SideGoals) goal.CheckProgress(fromObject);
		
		CheckWin();
	}
	
	/// <summary>
	/// A name never tracked gets a zero count, which is kept in the list: goals hold on to the
	/// object they are given, so later Track calls must count on that same object.
	/// </summary>
	public static TrackedObject GetTrackedObject(string refName)
	{
		foreach(TrackedObject tracked in TrackedObjects)
			if(tracked.name == refName) return tracked;
		
		TrackedObject newTracked = new TrackedObject();
		newTracked.name = refName;
		TrackedObjects.Add(newTracked);
		return newTracked;
	}
	
	// GameWin and both game overs set the game-over flag, so a won or lost level is not told of a
	// win again. A game only stopped (a camera showing) can still be won.
	private static void CheckWin()
	{
		if(MainGoals.Count == 0 || GameData.GetIsGameOver()) return;
		
		foreach(Goal goal in MainGoals)
			if(!goal.isComplete) return;
		
		GameMaster master = (GameMaster)GameObject.FindWithTag("Game Master").GetComponent(typeof(GameMaster));
		master.GameWin();
	}
	
	#endregion Tracking
	
	#region Goal Lists
	
	public static UnityScript.Lang.Array GetCompleteGoals()
	{
		return GetGoals(true);
	}
	
	public static UnityScript.Lang.Array GetNonCompleteGoals()
	{
		return GetGoals(false);
	}
	
	// Main goals first, then side goals.
	private static UnityScript.Lang.Array GetGoals(bool complete)
	{
		UnityScript.Lang.Array goals = new UnityScript.Lang.Array();
		foreach(Goal goal in MainGoals) if(goal.isComplete == complete) goals.Add(goal);
		foreach(Goal goal in SideGoals) if(goal.isComplete == complete) goals.Add(goal);
		return goals;
	}
	
	/// <summary>
	/// Null until goals are set up, as the pause menu and end screen expect.
	/// </summary>
	public static Goal[] GetCurActiveMainGoals()
	{
		if(MainGoals.Count == 0) return null;
		return (Goal[])MainGoals.ToArray(typeof(Goal));
	}
	
	public static Goal[] GetCurActiveSideGoals()
	{
		if(SideGoals.Count == 0) return null;
		return (Goal[])SideGoals.ToArray(typeof(Goal));
	}
	
	#endregion Goal Lists
	
	#region Display
	
	/// <summary>
	/// Floats the "collected / needed" text up from the object that was tracked.
	/// </summary>
	public static void ShowProgress(GameObject fromObject, int amountCollected, int amountNeeded)
	{
		GameObject progress = (GameObject)Object.Instantiate(Resources.Load("Prefabs/GUI/GoalProgressText"), fromObject.transform.position, fromObject.transform.rotation);
		GoalProgressText progressText = (GoalProgressText)progress.GetComponent(typeof(GoalProgressText));
		progressText.Show(new int[] {amountCollected, amountNeeded});
	}
	
	/// <summary>
	/// Builds a title banner and hands it to the GameMaster's banner queue, as achievement popups
	/// are.
	/// </summary>
	public static void ShowPopupTitleBanner(string message)
	{
		GameObject banner = (GameObject)Object.Instantiate(Resources.Load("Prefabs/GUI/TitleBarPopup"), new Vector3(0, 0, 2000), Quaternion.identity);
		TitleBarPopup popup = (TitleBarPopup)banner.GetComponent(typeof(TitleBarPopup));
		popup.SetBannerText(message);
		
		GameMaster master = (GameMaster)GameObject.FindWithTag("Game Master").GetComponent(typeof(GameMaster));
		master.QueueBanner(banner);
	}
	
	#endregion Display
}

/*
 * Runs the level-complete screen. Start takes the end-screen texture and goal results from the
 * Game Master and starts intro-then-loop music. It hides every star, check and cross, then reveals
 * them with iTween tweens based on the two active side goals. It also counts the coin text up,
 * records the finished level, awards achievements and fades the overlay away. RestartLevel and
 * ContinueGame both finish by loading the LoadingScreen scene after 0.5 s with ReturnToMenu set to
 * 1. ContinueGame first fades in the overlay, may play a cinematic, and moves to the next world
 * after level index 9.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class EndScreenManager : MonoBehaviour
{
	public GUITexture mainBG;
	
	public GameObject TopStar;
	
	public GameObject LeftStar;
	
	public GameObject RightStar;
	
	public GameObject CenterStar;
	
	public GameObject LeftCheck;
	
	public GameObject LeftCross;
	
	public GameObject RightCheck;
	
	public GameObject RightCross;
	
	public GUIText Goal1Amount;
	
	public GUIText Goal1Total;
	
	public GUIText Goal2Amount;
	
	public GUIText Goal2Total;
	
	public GUIText CoinText;
	
	public GameObject LoadingScreen;
	
	public AudioClip MusicIntro;
	
	public AudioClip MusicLoop;
	
	public GameObject FadeOutObj;
	
	/// <summary>
	/// Filled by the first UpdateData call that gets a non-null result. Once it is set, later
	/// UpdateData calls do nothing.
	/// </summary>
	private Goal[] CurActiveSideGoals;
	
	private GameMaster TheGameMaster;
	
	private MusicManager TheMusicManager;
	
	private bool isFadeing;
	
	
	public virtual void Start ()
	{
		EndScreenManager manager = this;
		CoinText.text = "0";
		// "Rookie Cop" is set to 1 every time this screen starts.
		AchievementTracker.TrackAchievementSet("Rookie Cop", 1);
		GameObject findWithTag = GameObject.FindWithTag("Game Master");
		// If no Game Master is found, TheGameMaster stays null, so AnimateCoins skips its tween
		// and the coin text stays "0".
		if (findWithTag != null)
		{
			TheGameMaster = (GameMaster)findWithTag.GetComponent(typeof(GameMaster));
			mainBG.texture = TheGameMaster.GetCurrentEndScreen();
			TheGameMaster.CalculateGoalsAndAwards();
		}
		GameObject findWithTag2 = GameObject.FindWithTag("Music");
		if (findWithTag2 != null)
		{
			TheMusicManager = (MusicManager)findWithTag2.GetComponent(typeof(MusicManager));
			TheMusicManager.SetMusic(MusicIntro, MusicLoop);
			TheMusicManager.StartMusic();
		}
		// Every marker starts hidden, so only those that UpdateData and AnimateStar turn back on
		// appear.
		LeftCheck.SetActive(false);
		RightCheck.SetActive(false);
		LeftCross.SetActive(false);
		RightCross.SetActive(false);
		TopStar.SetActive(false);
		LeftStar.SetActive(false);
		RightStar.SetActive(false);
		CenterStar.SetActive(false);
		UpdateData();
		AnimateCoins();
		// The top star is revealed whatever the goal results, with a 0.5 s delay.
		AnimateStar(0);
		manager.SetLevelCompleted();
		manager.CheckAchievements();
		FadeIn();
	}

	
	private void SetLevelCompleted ()
	{
		int curLevel = GameData.GetCurrentSelectedLevel();
		PlayerPrefsZALNOLIA.setInt("LastLevelCompleted", curLevel);
		// Level index 9 is also where ContinueGame moves to the next world. The event uses a
		// 1-based world number, so world index 0 logs "World 1 Complete".
		if (curLevel == 9)
		{
			FlurryAndroid.logEvent("World " + (GameData.GetCurrentSelectedWorld() + 1) + " Complete", false);
		}
	}

	
	private void CheckAchievements ()
	{
		int curLevel = GameData.GetCurrentSelectedLevel();
		switch (curLevel)
		{
			// Bulletproof can only be earned on level indexes 2, 6 and 9, and only if the player
			// was never damaged.
			case 2:
			case 6:
			case 9:
			{
				if (!GameData.GetPlayerDamagedOnce())
				{
					AchievementTracker.TrackAchievementSet("Bulletproof", 1);
				}
				break;
			}
		}
		// The Spawner count is added to Breaking Camp unchanged. If there is no Spawner entry,
		// that achievement gets nothing.
		TrackedObject trackedObject = GoalTracker.GetTrackedObject("Spawner");
		int amount;
		if (trackedObject != null)
		{
			amount = trackedObject.amount;
			AchievementTracker.TrackAchievementAdd("Breaking Camp", amount);
		}
		// flag2 becomes false only when a Native entry exists with amount 0. If there is no Native
		// entry, Clean Conscience is not added.
		bool flag2 = true;
		TrackedObject trackedObject2 = GoalTracker.GetTrackedObject("Native");
		if (trackedObject2 != null)
		{
			int amount2 = trackedObject2.amount;
			if (amount2 == 0)
			{
				flag2 = false;
			}
		}
		if (!flag2)
		{
			AchievementTracker.TrackAchievementAdd("Clean Conscience", 1);
		}
	}

	
	public virtual IEnumerator ShowLoadingScreen ()
	{
		// The 0.5 s wait matches the fade time used by FadeOut and FadeIn.
		yield return new WaitForSeconds(0.5f);
		PlayerPrefsZALNOLIA.setInt("ReturnToMenu", 1);
		Application.LoadLevel("LoadingScreen");
	}

	
	public virtual void RestartLevel ()
	{
		// The coroutine starts before RestartLevel is sent, so the scene load still happens 0.5 s
		// later.
		StartCoroutine(ShowLoadingScreen());
		TheGameMaster.SendMessage("RestartLevel");
	}

	
	public virtual IEnumerator ContinueGame ()
	{
		// FadeOut takes 0.5 s, so the wait lets the overlay become fully opaque before any video
		// plays.
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		PlayVideo();
		// The cinematic is chosen from the world before it is advanced. For example, world 0 at
		// level 9 plays world 0's end cinematic and then sets the world to 1.
		if (GameData.GetCurrentSelectedLevel() == 9)
		{
			int curWorld = GameData.GetCurrentSelectedWorld();
			curWorld += 1;
			GameData.SetCurrentSelectedWorld(curWorld);
		}
		GameObject gameMaster = GameObject.FindWithTag("Game Master");
		// The Game Master is looked up again here instead of using the reference cached in Start.
		gameMaster.SendMessage("ResetGame");
		StartCoroutine(ShowLoadingScreen());
	}

	
	public virtual void PlayVideo ()
	{
		// Level indexes 2, 6 and 9 pick the beginning, mid and end cinematics for worlds 0 to 2.
		// Any other level or world plays nothing, and the movie can be skipped by input.
		if (GameData.GetCurrentSelectedLevel() == 2)
		{
			if (GameData.GetCurrentSelectedWorld() == 0)
			{
				Handheld.PlayFullScreenMovie("Western-beginningCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 1)
			{
				Handheld.PlayFullScreenMovie("Miner-beginningCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 2)
			{
				Handheld.PlayFullScreenMovie("South-beginningCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
		}
		else if (GameData.GetCurrentSelectedLevel() == 6)
		{
			if (GameData.GetCurrentSelectedWorld() == 0)
			{
				Handheld.PlayFullScreenMovie("Western-midCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 1)
			{
				Handheld.PlayFullScreenMovie("Miner-midCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 2)
			{
				Handheld.PlayFullScreenMovie("South-midCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
		}
		else if (GameData.GetCurrentSelectedLevel() == 9)
		{
			if (GameData.GetCurrentSelectedWorld() == 0)
			{
				Handheld.PlayFullScreenMovie("Western-endCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 1)
			{
				Handheld.PlayFullScreenMovie("Miner-endCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
			else if (GameData.GetCurrentSelectedWorld() == 2)
			{
				Handheld.PlayFullScreenMovie("South-endCinematic.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			}
		}
	}

	
	public virtual void AnimateCoins ()
	{
		// Tweens a value from 0 up to the player's overall coins over 3 s. On each update iTween
		// calls ChangeCoinAmount on this object with the current value.
		if (TheGameMaster != null)
		{
			GameObject target = gameObject;
			Hash args = new Hash();
			args.Add("from", 0);
			args.Add("to", GameData.GetCurrentPlayerOverallCoins());
			args.Add("time", 3);
			args.Add("onupdate", "ChangeCoinAmount");
			iTween.ValueTo(target, args);
		}
	}

	
	public virtual void ChangeCoinAmount (int num)
	{
		// N0 adds group separators and no decimals, so 12345 shows as "12,345" under a culture
		// that uses commas.
		string coinString = string.Format("{0:N0}", new object[1]
		{
			num
		});
		CoinText.text = coinString;
	}

	
	public virtual void AnimateStar (int num)
	{
		GameObject gameObject = null;
		float delay = 0.5f;
		// num 0 to 3 picks the top, left, right or center star, with delays of 0.5, 1, 1.5 and 2 s
		// so they appear in that order. Any other num leaves gameObject null.
		if (num == 0)
		{
			gameObject = TopStar;
		}
		else if (num == 1)
		{
			delay = 1;
			gameObject = LeftStar;
		}
		else if (num == 2)
		{
			delay = 1.5f;
			gameObject = RightStar;
		}
		else if (num == 3)
		{
			delay = 2;
			gameObject = CenterStar;
		}
		FadeIt(gameObject, delay);
	}

	
	public virtual void AnimateCheck (int num)
	{
		GameObject gameObject = null;
		float delay = 0.5f;
		// 0 picks the left check with a 0.5 s delay. Any other value picks the right check with a
		// 1 s delay.
		if (num == 0)
		{
			gameObject = LeftCheck;
		}
		else
		{
			delay = 1;
			gameObject = RightCheck;
		}
		ScaleIt(gameObject, delay);
	}

	
	public virtual void AnimateCross (int num)
	{
		GameObject gameObject = null;
		float delay = 0.5f;
		// Uses the same selection as AnimateCheck, applied to the crosses.
		if (num == 0)
		{
			gameObject = LeftCross;
		}
		else
		{
			delay = 1;
			gameObject = RightCross;
		}
		ScaleIt(gameObject, delay);
	}

	
	public virtual void ScaleIt (GameObject path, float delay)
	{
		// The object is activated first so that it is visible for the tween. It then scales from
		// (-0.09, -0.09, -0.09) to its current scale over 1 s with elastic easing.
		path.SetActive(true);
		GameObject target = path;
		Hash args = new Hash();
		args.Add("scale", new Vector3(-0.09f, -0.09f, -0.09f));
		args.Add("time", 1);
		args.Add("delay", delay);
		args.Add("easetype", "easeOutElastic");
		iTween.ScaleFrom(target, args);
	}

	
	public virtual void FadeIt (GameObject path, float delay)
	{
		// Activates the object, then fades it from alpha 0 to its current alpha over 0.5 s after
		// the given delay.
		path.SetActive(true);
		GameObject target = path;
		Hash args = new Hash();
		args.Add("amount", 0);
		args.Add("time", 0.5f);
		args.Add("delay", delay);
		args.Add("oncompletetarget", gameObject);
		iTween.FadeFrom(target, args);
	}

	
	public virtual void UpdateData ()
	{
		if (CurActiveSideGoals == null)
		{
			// The code reads indexes 0 and 1 unchecked, so the returned array needs at least two
			// goals.
			CurActiveSideGoals = GoalTracker.GetCurActiveSideGoals();
			if (CurActiveSideGoals != null)
			{
				// "{0:00}" pads to at least two digits: 7 shows as "07" and 123 stays "123".
				Goal1Amount.text = string.Format("{0:00}", new object[1]
				{
					CurActiveSideGoals[0].AmountCollected
				});
				Goal1Total.text = string.Format("{0:00}", new object[1]
				{
					CurActiveSideGoals[0].AmountNeeded
				});
				Goal2Amount.text = string.Format("{0:00}", new object[1]
				{
					CurActiveSideGoals[1].AmountCollected
				});
				Goal2Total.text = string.Format("{0:00}", new object[1]
				{
					CurActiveSideGoals[1].AmountNeeded
				});
				if (CurActiveSideGoals[0].isComplete)
				{
					AnimateCheck(0);
					AnimateStar(1);
				}
				else
				{
					AnimateCross(0);
				}
				if (CurActiveSideGoals[1].isComplete)
				{
					AnimateCheck(1);
					AnimateStar(2);
				}
				else
				{
					AnimateCross(1);
				}
				// The stars end up as follows: the top star always, the left star for goal 1, the
				// right star for goal 2, and the center star only when both goals are complete.
				if (CurActiveSideGoals[0].isComplete && CurActiveSideGoals[1].isComplete)
				{
					AnimateStar(3);
				}
				// Analytics uses 1-based numbers, so world index 0 and level index 4 log "World 1
				// Level 5 Complete".
				int world = GameData.GetCurrentSelectedWorld();
				world += 1;
				int level = GameData.GetCurrentSelectedLevel();
				level += 1;
				FlurryAndroid.logEvent("World " + world + " Level " + level + " Complete", false);
				if (CurActiveSideGoals[0].isComplete)
				{
					FlurryAndroid.logEvent("World " + world + " Level " + level + " Objective 1 Complete", false);
				}
				if (CurActiveSideGoals[1].isComplete)
				{
					FlurryAndroid.logEvent("World " + world + " Level " + level + " Objective 2 Complete", false);
				}
			}
		}
	}

	
	public virtual void FadeOut ()
	{
		// Activates the overlay and fades it to alpha 1 over 0.5 s. FadeOutComplete then clears
		// isFadeing.
		FadeOutObj.SetActive(true);
		isFadeing = true;
		GameObject target = FadeOutObj;
		Hash args = new Hash();
		args.Add("amount", 1);
		args.Add("time", 0.5f);
		args.Add("oncomplete", "FadeOutComplete");
		args.Add("oncompletetarget", gameObject);
		iTween.FadeTo(target, args);
	}

	
	public virtual void FadeOutComplete ()
	{
		isFadeing = false;
	}

	
	public virtual void FadeIn ()
	{
		// Fades the overlay to alpha 0 over 0.5 s. FadeInComplete then deactivates it, so the
		// overlay is hidden once the fade ends.
		GameObject target = FadeOutObj;
		Hash args = new Hash();
		args.Add("amount", 0);
		args.Add("time", 0.5f);
		args.Add("oncomplete", "FadeInComplete");
		args.Add("oncompletetarget", gameObject);
		iTween.FadeTo(target, args);
	}

	
	public virtual void FadeInComplete ()
	{
		isFadeing = false;
		FadeOutObj.SetActive(false);
	}
}

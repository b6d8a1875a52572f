/*
 * Runs a step-by-step tutorial. On start it finds the player, HUD and trigger objects, then after
 * a short delay it locks the player to melee and turns off both sticks and rotation. Twice a
 * second FixedUpdate checks the current step's condition, such as rotation, a destroyed object or
 * a GoalTracker count, and moves curStep on. SetStep then shows only that step's TutorialStep.
 * Destroying the object, which ShowFinalScreens ends with, restores weapons, controls and HUD.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tutorial : MonoBehaviour 
{
	public TutorialStep[] Steps;
	int StartAtStep;
	/// <summary>
	/// Starts at -1, which matches no index, so SetStep hides every step until something moves the
	/// tutorial to a real step.
	/// </summary>
	int curStep = -1;
	public GameObject LizardLady;
	public GameObject[] popupItems;
	GameObject thePlayer;
	CharacterClass thePlayerScript;
	PlayerHUD thePlayerHUD;
	PlayerInputControls thePlayerControls;
	Vector3 tempRotation;
	float TutTimer = 0;
	
	GameObject BossTriggerPath;
	GameObject DoorTriggerPath;
	
	/// <summary>
	/// Sum of the absolute rotation samples taken at each half-second check during step 0.
	/// </summary>
	float rotationAmount = 0;
	
	public virtual void Start () 
	{
		GameObject tempObj = GameObject.FindWithTag("Player");
		if(tempObj != null)
		{
			thePlayer = tempObj;
			thePlayerScript = (CharacterClass)thePlayer.GetComponent(typeof(CharacterClass));
		}
		else
		{
			Debug.LogWarning("NO PLAYER FOUND");
		}
		
		GameObject myHUD = GameObject.FindWithTag("HUD");
		if(myHUD != null)
		{
			thePlayerHUD = (PlayerHUD)myHUD.GetComponent(typeof(PlayerHUD));
			thePlayerControls = (PlayerInputControls)myHUD.GetComponent(typeof(PlayerInputControls));
		}
		
		GameObject BossPath = GameObject.FindWithTag("BossTrigger");
		if(BossPath != null)BossTriggerPath = BossPath;
			
		GameObject DoorPath = GameObject.FindWithTag("DoorTrigger");
		if(DoorPath != null)DoorTriggerPath = DoorPath;
		
		StartCoroutine(StartTut());
	}
	
	/// <summary>
	/// Undoes each lock and hide done by StartTut, so the player leaves with shooting mode,
	/// unlocked weapons and all inputs and sticks.
	/// </summary>
	public virtual void OnDestroy()
	{
		thePlayerScript.SetWeaponMode("shoot");
		thePlayerScript.WeaponLocked = false;
		
		thePlayerControls.ToggleLeftStick(true);
		thePlayerControls.ToggleRightStick(true);
		thePlayerControls.ToggleRotation(true);
		
		thePlayerHUD.ShowLeftSticks();
		thePlayerHUD.ShowWeaponToggle();
		thePlayerHUD.ShowRightSticks();
	}
	
	public virtual IEnumerator StartTut()
	{
		yield return new WaitForSeconds(0.2f);
		
		thePlayerScript.SetWeaponMode("melee");
		thePlayerScript.WeaponLocked = true;
		
		thePlayerControls.ToggleLeftStick(false);
		thePlayerControls.ToggleRightStick(false);
		thePlayerControls.ToggleRotation(false);
		
		thePlayerHUD.HideLeftSticks();
		thePlayerHUD.HideWeaponToggle();
		thePlayerHUD.HideRightSticks();
	}
	
	public virtual void FixedUpdate()
	{
		// TutTimer starts at 0, so the first check comes once Time.time passes 0.5 seconds, and
		// each pass pushes the next one half a second on.
		if(Time.time > TutTimer + 0.5f)	//Run checks twice a second.
		{
			TutTimer = Time.time;
			
			if(thePlayerScript != null)
			{
				// There is no branch for steps 2, 3, 6 or 12, so those steps only change through
				// GoToStep or NextStep, such as the messages a TutorialHotSpot sends.
				if(curStep == 0)	//Move the Character Check
				{
					thePlayerControls.ToggleRotation(true);
					
					// Example: samples of 2, 2 and 1.5 add up to 5.5, which passes 5 on the third
					// check and moves to step 1.
					rotationAmount += Mathf.Abs(thePlayerScript.GetRotationX());
					if(rotationAmount > 5)GoToStep(1);
				}
				else if(curStep == 1)	//Movement Check
				{
					thePlayerHUD.ShowLeftSticks();
					thePlayerControls.ToggleLeftStick(true);
				}
				else if(curStep == 4)	//Aiming Check
				{
					thePlayerHUD.ShowRightSticks();
					thePlayerControls.ToggleRightStick(true);
					
					if(LizardLady == null)	//Has the Lizard Lady been destroyed?
					{
						GoToStep(5);
					}
				}
				else if(curStep == 5)	//Switch Weapons Intro
				{
					thePlayerHUD.ShowWeaponToggle();
					thePlayerScript.WeaponLocked = false;
					
					if(thePlayerScript.CurAttackType == CharacterClass.AttackType.Shooting)	//Has player switch weapons?
					{
						GoToStep(6);
					}
				}
				else if(curStep == 7)	//Switch Weapons #2
				{
					thePlayerHUD.ShowWeaponToggle();
					thePlayerScript.WeaponLocked = false;
					
					if(thePlayerScript.CurAttackType == CharacterClass.AttackType.Melee)
					{	//Go back to the shooter because we don't want the player remaining in mele mode.
						thePlayerScript.SetWeaponMode("shoot");
					}
					
					if(GoalTracker.GetTrackedObject("Barrel").amount > 0)	//We need some barrel parts.
					{
						GoToStep(8);
					}
				}
				else if(curStep == 8)	//Find a spawner
				{
					if(GoalTracker.GetTrackedObject("Spawner").amount > 0)
					{
						GoToStep(9);
					}
				}
				else if(curStep == 9)
				{
					if(GoalTracker.GetTrackedObject("HintKey").amount > 0)
					{
						GoToStep(10);
					}
				}
				else if(curStep == 10)
				{
					// HideCurStep marks the step hidden for good, so SetStep below no longer shows
					// it even though curStep stays 10.
					if(GoalTracker.GetTrackedObject("Spawner").amount > 1)	//Hide step when 2 spawners have been located.
					{
						HideCurStep();
					}
						
					// Needs exactly three HintKey items.
					if(GoalTracker.GetTrackedObject("HintKey").amount == 3)
					{
						GoToStep(11);
					}
				}
				else if(curStep == 11)
				{
					// A destroyed Unity object compares equal to null, so these checks fire once
					// the door or boss trigger object is destroyed.
					if(DoorTriggerPath == null)HideCurStep();	//We've opened the door but we still need to find the boss the Finale popups.
					if(BossTriggerPath == null)StartCoroutine(ShowFinalScreens());
				}
				
				// Runs after the checks so a step chosen on this tick is shown at once and every
				// other step is hidden.
				SetStep();
			}
			
		}
	}
	
	/// <summary>
	/// Shows step 12 five seconds after the boss trigger is gone, then ends the tutorial five
	/// seconds later.
	/// </summary>
	IEnumerator ShowFinalScreens()
	{
		yield return new WaitForSeconds(5);
		GoToStep(12);
		
		yield return new WaitForSeconds(5);
		EndTutorial();
	}
	
	public virtual void EndTutorial()
	{
		Destroy(this.gameObject);
	}
	
	public virtual void SetStep()
	{
		int i = 0;
		
		foreach(TutorialStep ts in Steps)
		{
			if(i == curStep)
			{
				Steps[i].ShowItems();
			}
			else
			{
				Steps[i].HideItems();
			}
				i++;
		}
	}
	
	public virtual void HideCurStep()
	{
		// Requires curStep to be a valid index into Steps.
		Steps[curStep].SetHidden();
	}
	
	public virtual void NextStep()
	{
		curStep++;
		GoToStep(curStep);
	}
	
	public virtual void GoToStep(int stepNum)
	{
		// Only stores the number; nothing is shown until SetStep runs at the next half-second
		// check.
		if(stepNum != curStep)curStep = stepNum;
	}
	
	public virtual void HidePopup()
	{
		// Deactivates every popup item and then moves the tutorial to StartAtStep.
		foreach(GameObject p in popupItems)
		{
			p.SetActive(false);
		}
		GoToStep(StartAtStep);
	}
}

/*
 * Runs the tutorial inside a level. StartTutorial builds a Tutorial with thirteen GUI steps and an
 * arrow on step 1. At waits for a step to become active, and HotSpot puts a trigger around the
 * player that names a step to skip to. AssertControls checks whether weapons and HUD controls have
 * been handed over. The tests advance steps through player actions, skip the tutorial, and start a
 * test level through ClickToStartGoals.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : LevelTest
{
	Tutorial tutorial;
	GameObject door;

	Tutorial StartTutorial()
	{
		StartLevel();
		// Tagged DoorTrigger; the full run destroys it, together with the BossTrigger object, to
		// move past step 11.
		door = new GameObject("Door") { tag = "DoorTrigger" };
		var root = new GameObject("Tutorial") { tag = "Tutorial" };
		tutorial = root.AddComponent<Tutorial>();
		tutorial.LizardLady = new GameObject("LizardLady");
		tutorial.popupItems = new[] { new GameObject("Popup") };
		tutorial.Steps = new TutorialStep[13];
		for (int i = 0; i < 13; i++) {
			var step = new GameObject("Step" + i);
			step.transform.parent = root.transform;
			Gui(step, 400, 300, 200, 100);
			tutorial.Steps[i] = step.AddComponent<TutorialStep>();
		}
		// Step 1's arrow points left from x 200, and the full run expects it below 200 after half
		// a second.
		var arrow = new GameObject("Arrow");
		arrow.transform.parent = tutorial.Steps[1].transform;
		Gui(arrow, 200, 200).gameObject.AddComponent<TutorialArrow>().direction = TutorialArrow.Direction.Left;
		Host.Run(0.3f);
		return tutorial;
	}

	/// <summary>
	/// True once the step's object is active, within the RunUntil limit of 1.2.
	/// </summary>
	bool At(int step) { return Host.RunUntil(() => tutorial.Steps[step].gameObject.activeSelf, 1.2f); }

	void HotSpot(int skipTo)
	{
		// The trigger is 20 units wide and centred on the player, so the player starts inside it.
		var spot = new GameObject("HotSpot");
		spot.transform.position = Player.transform.position;
		spot.AddComponent<BoxCollider>().isTrigger = true;
		spot.transform.localScale = new Vector3(20, 20, 20);
		var hot = spot.AddComponent<TutorialHotSpot>();
		hot.SkipToStep = skipTo;
		hot.TutorialPath = tutorial.gameObject;
	}

	/// <summary>
	/// Given means an unlocked weapon, Shooting and all three HUD controls on. Not given means
	/// locked, Melee, and at least one control off.
	/// </summary>
	static void AssertControls(bool given)
	{
		Assert.Equal(!given, Player.WeaponLocked);
		Assert.Equal(given ? CharacterClass.AttackType.Shooting : CharacterClass.AttackType.Melee, Player.CurAttackType);
		Assert.Equal(given, Hud.LeftSticks.activeSelf && Hud.RightSticks.activeSelf && Hud.WeaponToggle.activeSelf);
	}

	[Fact]
	public void StepsAdvanceOnPlayerActionsToTheEnd()
	{
		StartTutorial();
		AssertControls(false);
		Assert.False(Hud.LeftSticks.activeSelf || Hud.RightSticks.activeSelf);

		var next = new GameObject("Continue").AddComponent<ContinueTutorialBtn>();
		Gui(next.gameObject, 900, 600);
		Tap(next);
		Assert.False(tutorial.popupItems[0].activeSelf);
		Assert.True(At(0));

		// One touch begins at (700, 400) and moves 20 px right 60 times, ending at x 1900, which
		// should move the tutorial from step 0 to step 1.
		Host.QueueTouches(new Touch(1, TouchPhase.Began, new Vector2(700, 400)));
		for (int i = 1; i <= 60; i++) Host.QueueTouches(new Touch(1, TouchPhase.Moved, new Vector2(700 + 20 * i, 400)));
		Assert.True(At(1));
		Assert.False(tutorial.Steps[0].gameObject.activeSelf);
		GUITexture arrow = tutorial.Steps[1].GetComponentInChildren<TutorialArrow>().guiTexture;
		Host.Run(0.5f);
		Assert.True(Hud.LeftSticks.activeSelf);
		Assert.True(arrow.pixelInset.x < 200);

		// The hot spot jumps from step 1 straight to step 4, which turns on the right sticks.
		HotSpot(4);
		Assert.True(At(4));
		Assert.True(Hud.RightSticks.activeSelf);
		Object.Destroy(tutorial.LizardLady);
		Assert.True(At(5));
		Host.Run(0.5f);
		Player.SendMessage("ToggleWeapon");
		Assert.True(At(6));
		HotSpot(0);
		Assert.True(At(7));
		// A barrel leads to step 8 and a spawner to step 9. One HintKey leads to step 10, and two
		// more lead to step 11.
		Blow("Barrel");
		Assert.True(At(8));
		Blow("Spawner");
		Assert.True(At(9));
		Blow("HintKey");
		Assert.True(At(10));
		Blow("HintKey");
		Blow("HintKey");
		Assert.True(At(11));
		// With both triggers gone, step 11 hides, step 12 shows within 6, and the Tutorial is
		// destroyed within 6 more, handing over the controls.
		Object.Destroy(door);
		Object.Destroy(GameObject.FindWithTag("BossTrigger"));
		Host.Run(1);
		Assert.False(tutorial.Steps[11].gameObject.activeSelf);
		Assert.True(Host.RunUntil(() => tutorial.Steps[12].gameObject.activeSelf, 6));
		Assert.True(Host.RunUntil(() => !tutorial, 6));
		AssertControls(true);
	}

	[Fact]
	public void SkipEndsTheTutorial()
	{
		StartTutorial();
		var skip = new GameObject("Skip").AddComponent<SkipTutorialBtn>();
		Gui(skip.gameObject, 900, 600);
		// A skip destroys the tutorial at once and hands over the controls.
		Tap(skip);
		Assert.False(tutorial);
		AssertControls(true);
	}

	[Fact]
	public void ClickToStartGoalsStartsATestLevel()
	{
		Boot(90);
		BuildLevel();
		Object.Instantiate(Master.ThePlayerHUD);
		Master.PlaceMainPlayerOnCurWorld();
		var click = new GameObject("ClickToStart").AddComponent<ClickToStartGoals>();
		Gui(click.gameObject, 900, 600);
		click.GameMasterPath = Master;
		click.gameTime = 45;
		click.musicStart = new AudioClip { name = "TestIntro" };
		// One main goal and two side goals, loaded from Goals/ under MainKey.
		click.TestPlanetGoals = new PlanetGoals {
			MainGoals = new[] { (GameObject)Resources.Load("Goals/" + MainKey) },
			SideGoals = new[] { (GameObject)Resources.Load("Goals/" + MainKey + "_Goal1"), (GameObject)Resources.Load("Goals/" + MainKey + "_Goal2") } };
		// The tap destroys the click object, activates both side goals and plays the intro clip.
		// The 45-second timer then shows 00:44 within 1.5.
		Tap(click);
		Assert.False(click);
		Assert.Equal(2, GoalTracker.GetCurActiveSideGoals().Length);
		Assert.Equal("TestIntro", Music);
		Assert.True(Host.RunUntil(() => Hud.timer.text == "00:44", 1.5f));
	}
}

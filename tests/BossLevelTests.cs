/*
 * Builds boss-level set pieces by hand on top of BossScene.Level and plays them with Host.Run,
 * which advances game time by the given seconds. The set pieces are key-dropping spawners that
 * open the boss doors, a main goal that drops a boss in at its trigger, and the boss ship's intro,
 * towers, shield and death. Assertions read GameData's stopped flag, which camera is on and
 * BossScene.Count of tagged clones. Each test ends by requiring an empty Host.Errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossLevelTests : GameTest
{
	[Fact]
	public void SpawnersDropKeysAndDoorsOpenAtTheirTriggerWithAllThree()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		EnemySpawner[] spawners = new EnemySpawner[4];
		// The four spawners are disabled so they spawn nothing; destroying them after 1.1 seconds
		// is expected to leave exactly three keys.
		for (int i = 0; i < 4; i++) {
			GameObject s = new GameObject("Spawner" + i);
			s.tag = "Spawner";
			(spawners[i] = s.AddComponent<EnemySpawner>()).SpawnerEnabled = false;
		}
		GameObject doors = new GameObject("BossDoors");
		// The doors carry an AudioSource with a clip because the test expects it to play once the
		// lock is hidden.
		doors.AddComponent<AudioSource>().clip = new AudioClip();
		BossDoors bd = doors.AddComponent<BossDoors>();
		bd.CollectableDeviceForSpawners = BossScene.Fx("Key");
		bd.LockPath = BossScene.Child(doors, "Lock", Vector3.zero);
		bd.DoorAniPath = BossScene.Child(doors, "Doors", Vector3.zero);
		bd.DoorAniPath.AddComponent<Animation>().clip = BossScene.Clip("Open");
		bd.DoorCameraPath = BossScene.Child(doors, "DoorCam", Vector3.zero).AddComponent<DoorCamera>();
		bd.DoorCameraPath.gameObject.AddComponent<Camera>();
		GameObject trigger = new GameObject("DoorTrigger");
		trigger.tag = "DoorTrigger";
		// The trigger sits on the surface (radius 20 plus 1) at z -10, away from the player's
		// start at z 15, so only moving the player there enters it.
		trigger.transform.position = new Vector3(0, 21, -10);
		trigger.AddComponent<DoorTrigger>().DoorsToOpen = bd;
		Host.Run(1.1f);
		foreach (EnemySpawner s in spawners) s.DestroyIt();
		Host.Frame();
		Assert.Equal(3, BossScene.Count("Key"));

		// Two passes: with two tracked keys the trigger must leave the game running, and with
		// three it must stop it. The player is moved out to z 15 and back each pass so the trigger
		// is entered afresh.
		for (int keys = 2; keys <= 3; keys++) {
			while (GoalTracker.GetTrackedObject("HintKey").amount < keys) GoalTracker.Track("HintKey", player.gameObject);
			player.transform.position = new Vector3(0, 21, 15);
			Host.Run(0.1f);
			player.transform.position = trigger.transform.position;
			Host.Run(0.1f);
			Assert.Equal(keys == 3, GameData.GetIsGameStopped());
		}
		GameObject mainCam = GameObject.FindWithTag("MainCamera");
		// FindWithTag finds no inactive object, so this requires the trigger to be destroyed, the
		// main camera to be off and the door camera to be on.
		Assert.False(trigger || mainCam || !bd.DoorCameraPath.camera.enabled);
		// Timed sequence: within 1 second the lock hides and the door sound plays, by 1.5 seconds
		// the Open clip runs, and by 3 seconds the game resumes with the door camera off.
		Host.Run(1);
		Assert.False(bd.LockPath.activeSelf);
		Assert.True(doors.audio.isPlaying);
		Host.Run(0.5f);
		Assert.True(bd.DoorAniPath.animation.IsPlaying("Open"));
		Host.Run(1.5f);
		Assert.False(GameData.GetIsGameStopped() || bd.DoorCameraPath.camera.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainGoalHandsTheBossToTheTriggerThatDropsItInForThePlayer()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		// The drop point is above the trigger at y 23; the clown clone is expected exactly here
		// once the player enters.
		GameObject drop = new GameObject("DropPoint");
		drop.transform.position = new Vector3(0, 23, -10);
		GameObject trigger = new GameObject("BossTrigger");
		trigger.tag = "BossTrigger";
		trigger.transform.position = new Vector3(0, 21, 8);
		trigger.AddComponent<BossTrigger>().DropPoint = drop.AddComponent<BossDropPoint>();
		GameObject goal = Host.Prefab("MainGoal");
		Goal_MainGameGoal main = goal.AddComponent<Goal_MainGameGoal>();
		main.GoalRefName = "Main";
		main.TrackedObjectsRefName = "ClownBoss";
		main.BossObject = BossScene.Clown().gameObject;
		GoalTracker.SetupMainGoals(new[] { goal });
		GoalTracker.InitiateGoals();
		Host.Run(1);
		// After a second no clone exists yet; the boss appears only when the player reaches the
		// trigger, and a single frame is enough.
		Assert.False(GameObject.Find("Clown(Clone)"));
		player.transform.position = trigger.transform.position;
		Host.Frame();
		Assert.Equal(drop.transform.position, GameObject.Find("Clown(Clone)").transform.position);
		Assert.False(trigger);
		Host.Run(1);
		// A second after the drop, the boss's intro is expected to have stopped the game.
		Assert.True(GameData.GetIsGameStopped());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BossShipIntroTowersShieldAndDeath()
	{
		GameMaster master = BootToMenu();
		BossScene.Level();
		BossShipSpawner ship = BossScene.Ship();
		// Intro timeline: at 0.6 s the game is stopped with the boss camera on; at 2.7 s the intro
		// character walks backwards and spawning is still off; by 5.2 s the character is gone, the
		// game runs and one minion exists.
		Host.Run(0.6f);
		Assert.True(GameData.GetIsGameStopped() && ship.BossCameraObject.camera.enabled);
		Host.Run(2.1f);
		Assert.True(ship.IntroCharPath.animation.IsPlaying("walking_backwards_w_object"));
		Assert.False(ship.SpawnerEnabled);
		Host.Run(2.5f);
		Assert.True(ship.SpawnerEnabled && !ship.IntroCharPath && !GameData.GetIsGameStopped());
		Assert.Equal(1, BossScene.Count("Minion"));
		Material[] looks = { ship.DamagedTexturesFull, ship.DamagedTexturesMid, ship.DamagedTexturesLow };
		Assert.Same(looks[0], ship.TentModelPath.renderer.material);
		PowerTower[] towers = ship.PowerTowerParent.GetComponentsInChildren<PowerTower>();
		// Each pass hits for 60 while the shield holds and expects no health lost. It then
		// deactivates one tower's target, so the hull material steps from full to mid to low and
		// that tower's damage effect appears.
		for (int i = 0; i < 2; i++) {
			BossScene.Hit(ship.gameObject, 60);
			Assert.Equal(ship.MaxHealth, ship.CurHealth);
			towers[i].TargetArray[0].SetActive(false);
			Host.Run(0.1f);
			Assert.Same(looks[i + 1], ship.TentModelPath.renderer.material);
			Assert.Equal(1, BossScene.Count("ShipDamage" + i));
		}
		Assert.False(ship.ShieldObject.activeSelf);
		// With both towers down the shield is off, so the hit lands; 40 left after 60 means the
		// ship started at 100.
		BossScene.Hit(ship.gameObject, 60);
		Assert.Equal(40, ship.CurHealth);
		// The timer is started and read once it has run, so the change across the death sequence
		// can be checked at the end.
		master.StartTimer();
		Host.Run(1.1f);
		int before = BossScene.Timer();
		// The final 40 kills the ship: 1.1 seconds later spawning, the collider and the ship model
		// are gone, and no minion remains.
		BossScene.Hit(ship.gameObject, 40);
		Host.Run(1.1f);
		Assert.False(ship.SpawnerEnabled || ship.collider.enabled || ship.ShipModelPath);
		Assert.Equal(0, BossScene.Count("Minion"));
		Transform wreck = ship.transform.Find("ShipWreck(Clone)");
		Host.Run(3);
		Assert.True(GameData.GetIsGameStopped() && ship.BossCameraObject.camera.enabled);
		Assert.False(wreck.gameObject.activeSelf);
		Assert.True(wreck.localPosition.y > 20 && wreck.localRotation != Quaternion.identity);
		// The product equals 1 only when there is exactly one blast and exactly one dropped
		// object.
		Assert.Equal(1, BossScene.Count("ShipBlast") * BossScene.Count("ShipDrop"));
		Host.Run(3);
		Assert.False(ship);
		Assert.Equal(1, GoalTracker.GetTrackedObject("BossShip").amount);
		Host.Run(1);
		Assert.InRange(BossScene.Timer() - before, 12, 15);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Spawns each boss built by BossScene into the level from BossScene.Level and drives it through
 * its intro, its attacks and its death, stepping game time with Host.Run and Host.Frame. Attacks
 * are started directly with SendMessage, using the method names the boss scripts respond to,
 * rather than waiting for animation events. Fight boots, builds the level, spawns the boss and
 * runs eight seconds, past the intro timing seen in the first test. The closing Theory builds each
 * other boss type by reflection and checks a shared death sequence ending in its achievement.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	[Fact]
	public void IntroRegistersTauntsWithTheGameStoppedThenTurnsToThePlayer()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		ClownBoss boss = BossScene.Spawn(BossScene.Clown());
		// One frame lets the spawned boss set itself up; its HUD marker, death clip, collectable
		// position and music are checked next.
		Host.Frame();

		HUDSpawnerMarker marker = GameObject.FindWithTag("HUD Objective Markers").GetComponentInChildren<HUDSpawnerMarker>();
		Assert.Same(boss.transform, marker.target);
		Assert.NotNull(boss.BossAnimationPath.animation["death"]);
		Transform collectable = boss.transform.Find("Collectable(Clone)");
		Assert.Equal(boss.transform.Find("CollectablePosition").position, collectable.position);
		Assert.Same(boss.BossMusic, GameObject.FindWithTag("Music").audio.clip);

		GameObject mainCam = GameObject.FindWithTag("MainCamera");
		// By 0.6 s the intro has stopped the game, hidden the main camera and switched to the boss
		// camera, with taunt and dance both playing.
		Host.Run(0.6f);
		Assert.False(mainCam.activeSelf);
		Assert.True(GameData.GetIsGameStopped());
		Assert.True(boss.BossCameraObject.camera.enabled);
		Assert.True(boss.BossAnimationPath.animation.IsPlaying("taunt"));
		Assert.True(boss.ClownPath.animation.IsPlaying("dance"));
		// The rotation is recorded so the boss can be shown not to have turned by the time the
		// game resumes.
		Quaternion before = boss.transform.rotation;
		Host.Run(2.5f);
		Assert.Equal(RigidbodyConstraints.FreezeAll, boss.rigidbody.constraints);
		// RunUntil's result is asserted, so the game must resume within 2 more seconds.
		Assert.True(Host.RunUntil(() => !GameData.GetIsGameStopped(), 2));
		Assert.True(mainCam.activeSelf);
		Assert.False(boss.BossCameraObject.camera.enabled);
		Assert.Equal(0, Quaternion.Angle(before, boss.transform.rotation), 1);

		Host.Run(1.5f);
		Assert.True(boss.BossAnimationPath.animation.IsPlaying("attack"));
		Assert.True(Vector3.Angle(boss.transform.forward, player.transform.position - boss.transform.position) < 30);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TouchHurtsAndTargetsChangeLookUntilTheLastGoesAndTheBossDies()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		ClownBoss boss = BossScene.Spawn(BossScene.Clown());
		Host.Run(6);
		// Puts the player 2.5 units in front of the boss, inside the touch volume that Boss set
		// up; a single touch is expected to cost TouchDamageAmount.
		player.transform.position = boss.transform.position + boss.transform.forward * 2.5f;
		Host.Run(0.1f);
		Assert.Equal(player.MaxHealth - boss.TouchDamageAmount, player.CurHealth);

		GameObject target = boss.TargetsArray[0];
		Texture[] looks = target.GetComponent<BossTarget>().DamagedTargets;
		// Cumulative damage of 5, 15, 25 and 38 shows textures 0 to 3 in turn, and a further 12
		// (50 in all) is expected to destroy the target.
		float[] hits = { 5, 10, 10, 13 };
		for (int i = 0; i < 4; i++) {
			BossScene.Hit(target, hits[i]);
			Assert.Same(looks[i], target.renderer.material.mainTexture);
		}
		BossScene.Hit(target, 12);
		Host.Run(0.8f);
		Assert.False(target.activeSelf);
		Assert.True(GameObject.Find("TargetFx(Clone)"));
		// With one target left the boss keeps its collider; 50 on the second target sets it
		// burning and turns its collider off.
		Assert.True(boss.collider.enabled);
		BossScene.Hit(boss.TargetsArray[1], 50);
		Host.Run(0.8f);
		Assert.True(GameObject.Find("Burning(Clone)"));
		Assert.False(boss.collider.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DeathShowsThenRevivesHidesTracksDropsAndSetsTheAchievementOnce()
	{
		GameMaster master = BootToMenu();
		MainPlayer player = BossScene.Level();
		ClownBoss boss = BossScene.Spawn(BossScene.Clown());
		Host.Run(6);
		master.StartTimer();
		Host.Run(1.1f);
		int before = BossScene.Timer();
		// The player is marked dead before the kill so that the death sequence's revive can be
		// checked.
		player.isDead = true;
		foreach (GameObject t in boss.TargetsArray) BossScene.Hit(t, 50);
		Host.Run(1.4f);
		// Only 1.4 s have run, yet the HUD timer is expected to differ by 13 to 15 seconds, so
		// killing the boss changes the timer.
		Assert.InRange(BossScene.Timer() - before, 13, 15);
		Assert.Same(boss.DeathSound, boss.audio.clip);
		Assert.True(GameData.GetIsGameStopped() && boss.BossCameraObject.camera.enabled);
		Assert.True(GameObject.Find("Burning(Clone)"));
		Host.Run(2);
		Assert.False(player.isDead);
		Assert.True(GameObject.Find("ReviveFx(Clone)"));
		Assert.False(boss.BossAnimationPath.activeSelf || GameObject.Find("Burning(Clone)"));
		Assert.True(GameObject.Find("BossDeathFx(Clone)"));
		// Every collider on the boss except the dropped collectable's is expected to be off.
		Assert.DoesNotContain(boss.GetComponentsInChildren<Collider>(), c => c.enabled && c.name != "Collectable(Clone)");
		Assert.Equal(1, GoalTracker.GetTrackedObject(boss.ReferenceName).amount);
		GameObject drop = boss.transform.Find("Collectable(Clone)").gameObject;
		Assert.True(drop.collider.enabled);
		Host.Run(6);
		// After six more seconds the collectable is expected 6 units above the boss along its up
		// direction.
		Assert.True(Vector3.Distance(drop.transform.position, boss.transform.position + boss.transform.up * 6) < 0.1f);
		// With a predicate, Single requires the achievement event to be logged exactly once.
		Assert.Single(FlurryAndroid.LoggedEvents, e => e == "Achievement Get: Clown Crusher");
		Assert.False(GameData.GetIsGameStopped());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Shared set-up for one boss: boot, build the level, spawn at the planet's top and run 8
	/// seconds so that attacks are tested after the intro.
	/// </summary>
	static T Fight<T>(T prefab, out MainPlayer player) where T : BossAI
	{
		BootToMenu();
		player = BossScene.Level();
		T boss = BossScene.Spawn(prefab);
		Host.Run(8);
		return boss;
	}

	[Fact]
	public void ClownThrowsAPieWithItsDamageFromEachThrowPoint()
	{
		ClownBoss boss = Fight(BossScene.Clown(), out MainPlayer player);
		// StartAttack plays the clown's attack animation and TriggerAttack throws, so two throw
		// points give two pies at once.
		boss.SendMessage("StartAttack");
		Assert.True(boss.ClownPath.animation.IsPlaying("attack"));
		boss.SendMessage("TriggerAttack");
		Assert.Equal(2, BossScene.Count("Pie", "Missile"));
		Host.Run(0.5f);
		// Both pies are expected to hit within 0.5 s: health drops by twice PieDamageAmount and no
		// pie remains.
		Assert.Equal(player.MaxHealth - 2 * boss.PieDamageAmount, player.CurHealth);
		Assert.Equal(0, BossScene.Count("Pie", "Missile"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FireBreatherBreathesFireOnlyWhileAttacking()
	{
		FireBreatherBoss boss = Fight(BossScene.FireBreather(), out _);
		Assert.False(boss.FireEffectPath.particleEmitter.emit);
		boss.SendMessage("EnableIsAttacking");
		boss.SendMessage("EnableEffect");
		Host.Run(1);
		// One second of attacking is expected to fire 4 or 5 bullets; the same range after
		// DisableIsAttacking shows that no more are fired.
		Assert.InRange(BossScene.Count("FireBullet"), 4, 5);
		Assert.True(boss.FireEffectPath.particleEmitter.emit);
		boss.SendMessage("DisableIsAttacking");
		Host.Run(1);
		Assert.InRange(BossScene.Count("FireBullet"), 4, 5);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FortuneTellerShootsItsMissileMarksThePlayersPlaceAndBombsIt()
	{
		FortuneTellerBoss boss = Fight(BossScene.FortuneTeller<FortuneTellerBossWestern>(), out MainPlayer player);
		boss.MissleDamageAmount = 7;
		boss.SendMessage("ShootMissle");
		Host.Run(0.5f);
		Assert.Equal(player.MaxHealth - 7, player.CurHealth);
		// The mark lies 1.8 units below the player along its up direction and is recorded before
		// the player moves; the bomb must land on this remembered spot, not at the player's new
		// position.
		Vector3 spot = player.transform.position - player.transform.up * 1.8f;
		boss.SendMessage("GrabPlayerPOS");
		Assert.Equal(spot, GameObject.Find("Targeting(Clone)").transform.position);
		player.transform.position += new Vector3(5, 0, 0);
		boss.SendMessage("DropBomb");
		Assert.Equal(spot, GameObject.Find("Bomb(Clone)").transform.position);
		Assert.False(boss.OverHeadEffect.activeSelf);
		boss.SendMessage("ShowOverHeadEffect");
		Assert.True(boss.OverHeadEffect.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LotLizardRollsBarrelsFromItsRollPointsOnlyWhileAlive()
	{
		LotLizardBoss boss = Fight(BossScene.LotLizard(), out _);
		Assert.Equal(3, boss.BarrelThrowerPath.animation["Barrel-Roller-Main-v2"].speed);
		boss.SendMessage("ShootBarrel", 1);
		Assert.Equal(boss.BarrelRollPoints[1].transform.position, GameObject.Find("Barrel(Clone)").transform.position);
		// Once the lizard is dead, ShootBarrel is expected to do nothing, so only the first barrel
		// remains.
		BossScene.Hit(boss.TargetsArray[0], 50);
		Host.Run(1);
		boss.SendMessage("ShootBarrel", 0);
		Assert.Equal(1, BossScene.Count("Barrel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StrongManHitsTheGroundRaisingSpikesThatSound()
	{
		StrongManBoss boss = Fight(BossScene.StrongMan<StrongManBoss>(), out _);
		boss.SendMessage("ApplyGroundHit");
		Host.Frame();
		GameObject hit = GameObject.Find("GroundHit(Clone)");
		Assert.Equal(boss.GroudHitPOS.transform.position, hit.transform.position);
		Assert.True(hit.animation.IsPlaying("BossGroundSpikes"));
		hit.SendMessage("PlaySound", 0);
		Assert.True(hit.transform.Find("Spike").audio.isPlaying);
		boss.SendMessage("PlaySpikeSound", 0);
		Assert.True(boss.SpikeSoundArray[0].audio.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StrongMan2SpawnsMinionPairsNearThePlayerAndRemovesThemAtDeath()
	{
		BootToMenu();
		BossScene.Level();
		// Waypoints at z -5 and 15; the second one (child 1) matches the player's z of 15.
		GameObject path = new GameObject("BossPath");
		path.tag = "BossWaypoints";
		path.AddComponent<WaypointHandler>();
		for (int i = 0; i < 2; i++) BossScene.Child(path, "Waypoint" + i, new Vector3(0, 21, i * 20 - 5)).AddComponent<Waypoint>();
		StrongManBoss2 prefab = BossScene.StrongMan<StrongManBoss2>();
		prefab.SpawnnedEnemies = BossScene.Minion();
		prefab.PoofEffect = BossScene.Fx("Poof");
		// With a limit of 5 and minions arriving in pairs, the first two attacks make 4 and the
		// third adds none. After two minions are destroyed, the next attack brings the count back
		// to 4.
		prefab.MaxEnemiesToSpawn = 5;
		StrongManBoss2 boss = BossScene.Spawn(prefab);
		Host.Run(8);
		boss.SendMessage("TriggerAttack");
		Transform near = path.transform.GetChild(1);
		GameObject[] minions = GameObject.FindGameObjectsWithTag("Minion");
		// Minions are expected 5 units to either side of the nearer waypoint along its right
		// vector, in that order.
		Assert.Equal(new[] { near.position + near.right * 5, near.position - near.right * 5 }, minions.Select(m => m.transform.position));
		Assert.Same(path.GetComponent<WaypointHandler>(), minions[0].GetComponent<AIController>().WayPointHandlerObject);
		Assert.Equal(2, BossScene.Count("Poof"));
		boss.SendMessage("TriggerAttack");
		boss.SendMessage("TriggerAttack");
		Assert.Equal(4, BossScene.Count("Minion"));
		UnityEngine.Object.Destroy(minions[0]);
		UnityEngine.Object.Destroy(minions[1]);
		Host.Frame();
		boss.SendMessage("TriggerAttack");
		Assert.Equal(4, BossScene.Count("Minion"));
		BossScene.Hit(boss.TargetsArray[0], 50);
		Host.Run(1);
		Assert.Equal(0, BossScene.Count("Minion"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SwingBarrelHitsAndBossBarrelBlowsAtThePlayersTouch()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		// A 300-health enemy lets the swing barrel's 100 damage to enemies be measured, against 10
		// to the player.
		AIController enemy = BossScene.Character<AIController>("Enemy", "Enemy", new Vector3(0, 21, -15)).GetComponent<AIController>();
		enemy.CurHealth = enemy.MaxHealth = 300;
		GameObject swing = new GameObject("Swing");
		swing.AddComponent<BoxCollider>().isTrigger = true;
		swing.AddComponent<AudioSource>().clip = new AudioClip();
		swing.AddComponent<BarrelSwingBarrel>();
		swing.transform.position = player.transform.position;
		Host.Run(0.1f);
		Assert.Equal(player.MaxHealth - 10, player.CurHealth);
		swing.transform.position = enemy.transform.position;
		Host.Run(0.1f);
		Assert.Equal(enemy.MaxHealth - 100, enemy.CurHealth);
		Assert.True(swing.audio.isPlaying);

		GameObject barrel = new GameObject("BossBarrel");
		barrel.transform.position = player.transform.position + new Vector3(0, 0, 5);
		// The boss barrel sits 5 units away and must survive until the player touches it. It then
		// explodes once, taking ExplosionDamage on top of the earlier 10.
		ExplosiveBarrelBoss boom = barrel.AddComponent<ExplosiveBarrelBoss>();
		boom.collider.isTrigger = true;
		boom.ExplosionEffect = BossScene.Fx("Blast");
		Host.Run(0.1f);
		Assert.True(barrel);
		player.transform.position = barrel.transform.position;
		Host.Run(0.1f);
		Assert.False(barrel);
		Assert.Equal(1, BossScene.Count("Blast"));
		Assert.Equal(player.MaxHealth - 10 - boom.ExplosionDamage, player.CurHealth);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AimHeldWhileAttackingWhereStopWhenAttackingAndWhileStopped()
	{
		ClownBoss prefab = BossScene.Clown();
		prefab.StopWhenAttacking = true;
		ClownBoss boss = Fight(prefab, out MainPlayer player);
		// With StopWhenAttacking set, the boss must hold its aim while attacking and while the
		// game is stopped; moving the player to x 15 makes any turning show.
		player.transform.position = new Vector3(15, 21, 0);
		Quaternion aim = boss.transform.rotation;
		boss.SendMessage("EnableIsAttacking");
		Host.Run(1);
		Assert.Equal(0, Quaternion.Angle(aim, boss.transform.rotation), 1);
		boss.SendMessage("DisableIsAttacking");
		GameData.SetIsGameStopped(true);
		Host.Run(1);
		Assert.Equal(0, Quaternion.Angle(aim, boss.transform.rotation), 1);
		GameData.SetIsGameStopped(false);
		// Once the game runs again, two seconds are enough for the boss to face within 5 degrees
		// of the player.
		Host.Run(2);
		Assert.True(Vector3.Angle(boss.transform.forward, player.transform.position - boss.transform.position) < 5);
	}

	static BossAI Build(Type type)
	{
		// Two types have fixed builders. The rest invoke the generic FortuneTeller or StrongMan
		// builder by name, closed over the type; the target is null because the method is static,
		// and it takes no arguments.
		if (type == typeof(FireBreatherBoss)) return BossScene.FireBreather();
		if (type == typeof(LotLizardBoss)) return BossScene.LotLizard();
		string builder = type.Name.StartsWith("Fortune") ? "FortuneTeller" : "StrongMan";
		return (BossAI)typeof(BossScene).GetMethod(builder).MakeGenericMethod(type).Invoke(null, null);
	}

	/// <summary>
	/// Each row gives the boss type, the message that finishes its death and the achievement
	/// expected in the log. Each built boss has one target, so a single 50 hit kills it.
	/// </summary>
	[Theory]
	[InlineData(typeof(FireBreatherBoss), "CompleteDeath", "Breath Freshener")]
	[InlineData(typeof(FortuneTellerBossWestern), "FinishDeathAndDrop", "Tarot Takedown")]
	[InlineData(typeof(FortuneTellerBossMiner), "FinishDeathAndDrop", "Lightning Rod")]
	[InlineData(typeof(FortuneTellerBossSouth), "FinishDeathAndDrop", "O Fortuna")]
	[InlineData(typeof(LotLizardBoss), "CompleteDeath", "Dragonslayer")]
	[InlineData(typeof(StrongManBoss), "CompleteDeath", "Dead Lift")]
	[InlineData(typeof(StrongManBoss2), "CompleteDeath", "Lucha Libre")]
	public void EachBossDiesThenFinishesDropsTracksAndSetsItsAchievement(Type type, string end, string achievement)
	{
		BootToMenu();
		BossScene.Level();
		BossAI boss = BossScene.Spawn(Build(type));
		Host.Run(8);
		BossScene.Hit(boss.TargetsArray[0], 50);
		Host.Run(2);
		Assert.True(boss.BossAnimationPath.animation.IsPlaying("death"));
		Assert.True(GameData.GetIsGameStopped() && boss.BossCameraObject.camera.enabled);
		Assert.Same(boss.DeathSound, boss.audio.clip);
		// The finishing message is sent directly. After it, the model is hidden, one death effect
		// exists, the kill is tracked and the collectable's collider is on.
		boss.SendMessage(end);
		Assert.False(boss.BossAnimationPath.activeSelf);
		Assert.Equal(1, BossScene.Count("BossDeathFx"));
		Assert.Equal(1, GoalTracker.GetTrackedObject(boss.ReferenceName).amount);
		Assert.True(boss.transform.Find("Collectable(Clone)").collider.enabled);
		Assert.Contains("Achievement Get: " + achievement, FlurryAndroid.LoggedEvents);
		Host.Run(6);
		Assert.False(GameData.GetIsGameStopped());
		Assert.Empty(Host.Errors);
	}
}

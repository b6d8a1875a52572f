/*
 * Plays whole-game scenarios on the level that PlayScene builds. Each test starts with StartLevel,
 * which registers the equipped weapons and the skin as resources, boots to the menu, gives the
 * game master the player and HUD prefabs, loads level 3, runs 0.2 seconds and returns the spawned
 * player. The tests then queue touches, send InflictDamage, Heal or animation-event messages, step
 * time with Run, Frame or RunUntil, and assert on health, animations, tags, goal counts and
 * achievement progress. Local builders (Spawn, Box, Still, Hazard, Brawler) place copies on the
 * planet shell through On. Dispose fails any test whose Errors collection is not empty.
 */
using UnityEngine;
using static UnityEngine.Host;
using Xunit;
using static PlayScene;
using static UnityEngine.TouchPhase;

public class PlayTests : GameTest
{
	/// <summary>
	/// Defaults are Fists (10 damage, reach 5) and SixShooter (15 damage). The names saved in
	/// PlayerPrefs match the weapon resource paths registered below. All of this is in place before
	/// BootToMenu and LoadLevel run.
	/// </summary>
	static MainPlayer StartLevel(Weapon melee = null, Weapon gun = null)
	{
		melee = melee ?? Weapon<Fists>("Fists", 10, 5);
		gun = gun ?? Gun<SixShooter>("SixShooter", 15);
		Popups();
		PlayerPrefs.SetString("EquippedMelee", melee.name);
		PlayerPrefs.SetString("EquippedProjectile", gun.name);
		Resource("Prefabs/Skins/Cowboy", Skin("Cowboy"));
		Resource("Prefabs/Weapons/Melee/" + melee.name, melee.gameObject);
		Resource("Prefabs/Weapons/Projectile/" + gun.name, gun.gameObject);
		var master = BootToMenu();
		master.MainPlayerObject = Player();
		master.ThePlayerHUD = Hud();
		Scene("Level", 3, BuildLevel);
		Application.LoadLevel(3);
		Run(0.2f);
		return GameObject.FindWithTag("Player").GetComponent<MainPlayer>();
	}

	/// <summary>
	/// Damage always goes through SendMessage with a DamageInfo. The default weapon name is the
	/// literal string "null", not a null reference.
	/// </summary>
	static void Hit(Component c, float amount, string weapon = "null") { c.SendMessage("InflictDamage", new DamageInfo { DamageAmount = amount, WeaponRefName = weapon }); }

	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	static int Count(string name) { return GoalTracker.GetTrackedObject(name).amount; }

	/// <summary>
	/// Runs the base cleanup first, then fails with every collected error joined one per line.
	/// </summary>
	public override void Dispose() { base.Dispose(); Assert.True(Errors.Count == 0, string.Join("\n", Errors)); }

	/// <summary>
	/// The id keeps a finger distinct across frames; x and y are screen pixels.
	/// </summary>
	static Touch T(int id, TouchPhase phase, float x, float y) { return new Touch(id, phase, new Vector2(x, y)); }

	/// <summary>
	/// The left finger moves from (300, 300) by 60 right and 100 up, which must read as 0.5
	/// sideways and full forward. The right finger moves 10 to turn. After one second the player
	/// must still sit on the 52 shell within 0.1, stand upright to it, have left Top by more than
	/// 3, stay within 15% over MaxVelocity and face away from +z.
	/// </summary>
	[Fact]
	public void TheSticksRunStrafeAndTurnOnThePlanet()
	{
		var player = StartLevel();
		QueueTouches(T(0, Began, 300, 300), T(1, Began, 900, 600));
		SetTouches(T(0, Moved, 360, 400), T(1, Moved, 910, 600));
		Run(1);
		Assert.Equal(0.5f, player.GetMovementX());
		Assert.Equal(1f, player.GetMovementY());
		var model = player.MainModel.animation;
		Assert.True(model.IsPlaying("run") || model.IsPlaying("strafeRight"));
		var p = player.transform.position;
		Assert.InRange(p.magnitude, R + 1.9f, R + 2.1f);
		Assert.True(Vector3.Angle(player.transform.up, p) < 1);
		Assert.True(Vector3.Distance(p, Top) > 3);
		Assert.True(player.rigidbody.velocity.magnitude <= player.MaxVelocity * 1.15f);
		Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) > 5);
	}

	/// <summary>
	/// Copies the component's whole GameObject to On(x, z) and returns the same component type from
	/// the copy.
	/// </summary>
	static T Spawn<T>(T prefab, float x, float z) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab.gameObject, On(x, z), Quaternion.identity)).GetComponent<T>();
	}

	/// <summary>
	/// Touch id 5 is queued as Began and then held Stationary at the right stick's centre.
	/// </summary>
	static void PressAttack() { QueueTouches(T(5, Began, 1164, 114)); SetTouches(T(5, Stationary, 1164, 114)); }

	/// <summary>
	/// The axe reaches 5. The clown at z 3 is hit, the copy at z 15 is not, and knockback pushes
	/// toward +z. The HUD's enemy health must target the hit clown, and the kill clip becomes
	/// "AxeDeath".
	/// </summary>
	[Fact]
	public void ASwingHitsInReachButSceneryAndCountsMissiles()
	{
		var axe = Weapon<Axe>("Axe", 20, 5);
		axe.swingEffect = Prefab("Swing");
		var player = StartLevel(axe);
		var clown = Brawler(0, 3);
		var far = Spawn(clown, 0, 15);
		// Eight boxes with the listed tags, all at On(2, 0) within reach; the expected healths
		// below follow this order index for index.
		var boxes = System.Array.ConvertAll(new[] { "Untagged", "Planet", "Powerup", "Trigger", "BossTrigger", "BossTarget", "BossTarget", "Explosive" }, t => Box(t, On(2, 0)));
		Still(Missile<PieMissile>("Pie"), On(-2.5f, 0));
		Still(Missile<HypnoBomb>("Hypno"), On(-2.5f, 0));
		Still(Missile<ThrowingKnife>("Knife"), On(-2.5f, 0));
		PressAttack();
		Run(0.6f);
		Assert.True(player.MainModel.animation.IsPlaying("melee"));
		// The animation events are fired by hand, attack before weapon effect, and one Frame
		// passes before the swing clone and damage are checked.
		player.MainModel.SendMessage("TriggerAttack");
		player.MainModel.SendMessage("TriggerWeaponEffect");
		Frame();
		Assert.NotNull(GameObject.Find("Swing(Clone)"));
		Assert.Equal(70, clown.CurHealth);
		Assert.Equal("AxeDeath", clown.MainModel.animation["death"].clip.name);
		Assert.NotNull(GameObject.Find("Hit(Clone)"));
		Assert.True(Vector3.Dot(clown.rigidbody.velocity, Vector3.forward) > 0);
		Assert.Equal(clown.transform, GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>().EnemyHealth.GetComponent<HUDEnemyHealth>().target);
		Assert.Equal(100, far.CurHealth);
		Assert.Equal(new float[] { 100, 100, 100, 100, 100, 70, 100, 70 }, System.Array.ConvertAll(boxes, b => b.CurHealth));
		// The three stationary missiles in reach must each add one to their own achievement's
		// progress.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Achieved("Splatter Up"), Achieved("Hypnotize This"), Achieved("Artful Dodger") });
	}

	/// <summary>
	/// An Explosive on a box collider serves as a generic target with readable CurHealth. The name
	/// and tag both come from tag.
	/// </summary>
	static Explosive Box(string tag, Vector3 at)
	{
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = at;
		go.AddComponent<BoxCollider>();
		return go.AddComponent<Explosive>();
	}

	/// <summary>
	/// Speed is set on the source missile itself, so any later copy made from that source also
	/// reads Speed 0.
	/// </summary>
	static T Still<T>(T missile, Vector3 at) where T : Missile
	{
		missile.Speed = 0;
		return ((GameObject)Object.Instantiate(missile.gameObject, at, Quaternion.identity)).GetComponent<T>();
	}

	/// <summary>
	/// Progress is read by the achievement's Android id.
	/// </summary>
	static int Achieved(string name) { return AchievementTracker.LoadAchievementProgress(AchievementTracker.GetAchievement(name).AchievementID_Android); }

	/// <summary>
	/// The events are sent in the reverse order from the melee test. The bullet must be gone within
	/// 0.5 seconds. The target, whose capsule is 10 tall, drops 100 - 15 = 85. The bullet's hit
	/// effect ends up as a child of the target.
	/// </summary>
	[Fact]
	public void ALauncherShootsWithTheGunsDamage()
	{
		var player = StartLevel();
		var target = Brawler(2.5f, 16);
		target.GetComponent<CapsuleCollider>().height = 10;
		player.SetWeaponMode("shoot");
		PressAttack();
		Run(0.6f);
		Assert.True(player.MainModel.animation.IsPlaying("shoot"));
		player.MainModel.SendMessage("TriggerWeaponEffect");
		player.MainModel.SendMessage("TriggerAttack");
		var bullet = GameObject.Find("Bullet(Clone)");
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
		Assert.True(RunUntil(() => !bullet, 0.5f));
		Assert.Equal(85, target.CurHealth);
		Assert.Equal("SixShooterDeath", target.MainModel.animation["death"].clip.name);
		Assert.Equal(target.transform, GameObject.Find("BulletHit(Clone)").transform.parent);
	}

	/// <summary>
	/// After 0.1 seconds the barrel has cost its box 20, the pie has cost 1 each to the enemy it
	/// hit and to an explosive 2.5 further on, and the player is untouched. The flame has put a
	/// child on the burnt box at its position. The bullet passes the Powerup and Trigger boxes and
	/// still exists, then is gone a second later.
	/// </summary>
	[Fact]
	public void MissilesPassPickupsAndEachKindActs()
	{
		var player = StartLevel();
		Box("Powerup", On(10, 0));
		Box("Trigger", On(10, 0));
		var passing = Still(Missile<Bullet>("Bullet"), On(10, 0));
		var barrelHit = Box("Explosive", On(-10, 0));
		Still(Missile<ThrownBarrelBoss>("Barrel"), On(-10, 0));
		Explosive pieHit = Box("Enemy", On(0, 3.5f)), pieNear = Box("Explosive", On(0, 6));
		Still(Missile<PieMissilePlayer>("Pie"), On(0, 3));
		var burnt = Box("Enemy", On(0, -10));
		Still(Missile<Flame>("Flame"), On(0, -10));
		Run(0.1f);
		Assert.True(passing);
		Assert.Equal(new float[] { 80, 99, 99, 100 }, new[] { barrelHit.CurHealth, pieHit.CurHealth, pieNear.CurHealth, player.CurHealth });
		Assert.Equal(burnt.transform.position, burnt.transform.GetChild(0).position);
		Run(1);
		Assert.False(passing);
	}

	/// <summary>
	/// Tapping swaps the weapon under WeaponPOS, the shoot clip and the button icon, and tapping
	/// again returns to Fists.
	/// </summary>
	[Fact]
	public void TheWeaponButtonSwapsWeaponClipAndIcon()
	{
		var player = StartLevel();
		var pos = Helpers.FindTransform(player.MainModel.transform, "WeaponPOS");
		var btn = GameObject.FindWithTag("Weapon Switch Btn").GetComponent<WeaponSwitchBtn>();
		Assert.Equal("Cowboy(Clone)", player.MainModel.name);
		Assert.Equal("Fists(Clone)", pos.GetChild(0).name);
		Tap(btn);
		Assert.Equal(CharacterClass.AttackType.Shooting, player.CurAttackType);
		// Assert.Single enumerates the Transform's children, so exactly one weapon may sit under
		// WeaponPOS.
		Assert.Equal("SixShooter(Clone)", Assert.Single(pos).ToString().Replace(" (Transform)", ""));
		Assert.Equal("SixShooter", player.MainModel.animation["shoot"].clip.name);
		Assert.Equal("SixShooter", btn.IconPath.guiTexture.texture.name);
		Tap(btn);
		Assert.Equal("Fists", btn.IconPath.guiTexture.texture.name);
		// Neither the tap while locked nor the toggle during an attack may switch; the last switch
		// left melee, and melee is what must remain.
		player.WeaponLocked = true;
		Tap(btn);
		player.WeaponLocked = false;
		player.isAttacking = true;
		player.ToggleWeapon();
		Assert.Equal(CharacterClass.AttackType.Melee, player.CurAttackType);
	}

	/// <summary>
	/// The first 60 damage leaves 40 health, so the 200-wide bar reads 80. The second hit kills,
	/// stops the game and shows the title and popup. RevivePlayer(0, 0) must succeed, restore 100
	/// health, spawn the revive effect, destroy the box about 8 away and spare the one about 14
	/// away.
	/// </summary>
	[Fact]
	public void DeathShowsGameOverAndReviveClearsAround()
	{
		var player = StartLevel();
		var hud = GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>();
		Explosive near = Box("Explosive", On(0, 8)), far = Box("Explosive", On(0, -14));
		Hit(player, 60);
		Frame();
		Assert.Equal(40, player.CurHealth);
		Assert.Equal(80, hud.healthBar.pixelInset.width, 1);
		Assert.True(GameData.GetPlayerDamagedOnce());
		Hit(player, 60);
		Frame();
		Assert.True(player.isDead && GameData.GetIsGameStopped() && hud.DeathTitle.activeSelf && hud.GameOverPopupObj.activeSelf);
		Assert.True(GameObject.FindWithTag("Game Master").GetComponent<GameMaster>().RevivePlayer(0, 0));
		Frame();
		Assert.False(player.isDead);
		Assert.Equal(100, player.CurHealth);
		Assert.NotNull(GameObject.Find("ReviveEffect(Clone)"));
		Assert.False(near);
		Assert.Equal(100, far.CurHealth);
	}

	/// <summary>
	/// God mode and a stopped game each block a 50 hit and leave the damaged flag unset. Then 100 -
	/// 80 + 50 = 70 grants no achievement, while 70 - 60 + 90 is capped at 100 and grants Mobile
	/// Medic.
	/// </summary>
	[Fact]
	public void GodModeStopAndHealingWithMobileMedic()
	{
		var player = StartLevel();
		GameData.SetGodMode(true);
		Hit(player, 50);
		GameData.SetGodMode(false);
		GameData.SetIsGameStopped(true);
		Hit(player, 50);
		GameData.SetIsGameStopped(false);
		Assert.Equal(100, player.CurHealth);
		Assert.False(GameData.GetPlayerDamagedOnce());
		Hit(player, 80);
		player.SendMessage("Heal", 50f);
		Assert.Equal(70, player.CurHealth);
		Assert.Equal(0, Achieved("Mobile Medic"));
		Hit(player, 60);
		player.SendMessage("Heal", 90f);
		Assert.Equal(100, player.CurHealth);
		Assert.Equal(1, Achieved("Mobile Medic"));
	}

	/// <summary>
	/// A StrongMan prefab with 5-damage Fists; Brawler places a copy of it on the shell.
	/// </summary>
	static StrongMan Strong() { return Enemy<StrongMan>("StrongMan", Weapon<Fists>("Fists", 5, 5)); }

	static StrongMan Brawler(float x, float z) { return Spawn(Strong(), x, z); }

	/// <summary>
	/// The runner follows a path, the fighter stands close, and gone and kept sit at the far pole
	/// (0, -52, 0), where only kept survives through DontDestroyWhenNotSeen. blind is behind a 6 by
	/// 20 wall, far is at z 45, and walker at x 80 walks until it stops within 3 more seconds.
	/// Stopping the game ends all attacks and leaves the runner idle.
	/// </summary>
	[Fact]
	public void EnemiesShootRunWalkFightGoAndIdle()
	{
		StartLevel();
		var shooter = Spawn(Enemy<Clown>("Clown", Gun<PieThrower>("Pies", 5)), 0, 15);
		StrongMan runner = Brawler(20, 0), fighter = Brawler(-3, 0), gone = Brawler(0, 0), kept = Brawler(0, 0);
		runner.WayPointHandlerObject = Path(On(25, 5), On(25, -5));
		gone.transform.position = kept.transform.position = new Vector3(0, -R - 2, 0);
		kept.DontDestroyWhenNotSeen = true;
		var blind = Spawn(shooter, 0, -15);
		var far = Spawn(shooter, 0, 45);
		blind.WayPointHandlerObject = Path(On(0, -30), On(0, -40));
		Box("Wall", On(0, -8)).GetComponent<BoxCollider>().size = new Vector3(6, 20, 1);
		var walker = Brawler(80, 0);
		walker.WayPointHandlerObject = Path(On(80, 40), On(80, -40));
		float start = Vector3.Distance(runner.transform.position, Top);
		Run(1.5f);
		Assert.False(blind.isAttacking || far.isAttacking);
		Assert.Equal(walker.walkSpeed, walker.GetMovementY());
		Assert.True(shooter.isAttacking && fighter.isAttacking);
		Assert.Equal(0, shooter.GetMovementY());
		Assert.Equal(runner.runSpeed, runner.GetMovementY());
		Assert.True(Vector3.Distance(runner.transform.position, Top) < start - 1);
		Assert.False(gone);
		Assert.True(kept);
		Run(3);
		Assert.Equal(0, walker.GetMovementY());
		GameData.SetIsGameStopped(true);
		Run(0.1f);
		Assert.False(shooter.isAttacking || fighter.isAttacking);
		Assert.Equal(0, runner.GetMovementY());
		Assert.True(runner.MainModel.animation.IsPlaying("idle"));
	}

	[Fact]
	public void AKilledCarnyIsTrackedAndTakenApart()
	{
		StartLevel();
		var e = Brawler(0, 10);
		Frame();
		// A kill with the weapon name "Axe" must add one to each of the four tracked names.
		Hit(e, 100, "Axe");
		Assert.True(e.MainModel.animation.IsPlaying("death") && e.audio.isPlaying);
		foreach (string name in new[] { "StrongMan", "Axe_StrongMan", "Carney", "Axe_Carney" })
			Assert.Equal(1, Count(name));
		// The timeline: the collider is off by 0.55 s, the model hides and Poof appears by 0.75 s,
		// and the object is destroyed by 1.55 s.
		Run(0.55f);
		Assert.False(e.collider.enabled);
		Assert.True(e.MainModel.renderer.enabled);
		Run(0.2f);
		Assert.False(e.MainModel.renderer.enabled);
		Assert.NotNull(GameObject.Find("Poof(Clone)"));
		Run(0.8f);
		Assert.False(e);
	}

	[Fact]
	public void NativesSoundCountAndDropSome()
	{
		StartLevel();
		var prefab = Enemy<Miner>("Miner", Weapon<Fists>("Fists", 5, 5));
		prefab.RandomSounds = new[] { new AudioClip { length = 1 } };
		var miners = new Miner[9];
		// Nine miners spread along x from -12 to 12 in steps of 3, at z 20.
		for (int i = 0; i < miners.Length; i++) miners[i] = Spawn(prefab, i * 3 - 12, 20);
		Frame();
		Assert.True(miners[0].audio.isPlaying);
		Run(5.5f);
		Assert.True(miners[0].audio.isPlaying);
		foreach (Miner m in miners) Hit(m, 100);
		Assert.Equal(9, Count("Native"));
		Frame();
		int drops = Tagged("Powerup").Length;
		// Drops are random, so only a range is asserted.
		Assert.InRange(drops, 1, 6);
	}

	/// <summary>
	/// Four spawners go onto five spots. Each tent's path starts at its own spot and each adds a
	/// HUD marker. No enemy appears before the trigger is reached. Moving the trigger to Top, where
	/// the player stands, consumes it and starts spawning onto each tent's path.
	/// </summary>
	[Fact]
	public void TheTriggerStartsTentsThatSpawnAndDrop()
	{
		StartLevel();
		var handler = new GameObject("Section").AddComponent<SpawnerPlacementHandler>();
		handler.Spawner = Tent(Strong().gameObject).gameObject;
		handler.NumberOfSpawners = 4;
		for (int i = 0; i < 5; i++)
		{
			var spot = new GameObject("Spot");
			spot.transform.position = On(i * 8 - 16, 25);
			spot.transform.parent = handler.transform;
			spot.AddComponent<SpawnerPlacementPosition>().Waypoints = Path(spot.transform.position);
		}
		var trigger = new GameObject("Trigger").AddComponent<SpawnerTrigger>();
		trigger.SectionToEnable = handler;
		trigger.transform.position = On(0, -30);
		var doors = new GameObject("Doors").AddComponent<BossDoors>();
		doors.CollectableDeviceForSpawners = Pickup("HintKey", 0);
		Run(1.1f);
		var tents = System.Array.ConvertAll(Tagged("Spawner"), t => t.GetComponent<EnemySpawner>());
		Assert.Equal(4, tents.Length);
		Assert.All(tents, t => Assert.Equal(t.transform.position, t.WaypointHandler.transform.GetChild(0).position));
		Assert.Equal(4, GameObject.FindWithTag("HUD Objective Markers").transform.childCount);
		Assert.Empty(Tagged("Enemy"));
		trigger.transform.position = Top;
		Run(0.6f);
		Assert.False(trigger);
		Assert.All(tents, t => Assert.Equal(t.WaypointHandler, ((GameObject)t.SpawnedEnemyArray[0]).GetComponent<AIController>().WayPointHandlerObject));
		Run(6.5f);
		Assert.All(tents, t => Assert.Equal(10, t.SpawnedEnemyArray.length));
		var tent = tents[0];
		// Damage 30 swaps to the Mid material, and 30 + 50 = 80 swaps to Low.
		Hit(tent, 30);
		Assert.Equal("Mid", tent.TentModelPath.renderer.material.name);
		Hit(tent, 50);
		Assert.Equal("Low", tent.TentModelPath.renderer.material.name);
		foreach (EnemySpawner t in tents) Hit(t, 100);
		Frame();
		Assert.Equal(4, Count("Spawner"));
		Assert.Equal(3, Tagged("Powerup").Length);
		Assert.Equal(41, Tagged("Enemy").Length);
		Assert.All(tents, t => Assert.False(t));
	}

	/// <summary>
	/// Sets the effect fields through reflection only when T declares a public field with that
	/// name; otherwise GetField returns null and the ?. skips the call.
	/// </summary>
	static T Hazard<T>(Vector3 at) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().isTrigger = true;
		var t = go.AddComponent<T>();
		typeof(T).GetField("explosionEffect")?.SetValue(t, Prefab("Boom"));
		typeof(T).GetField("GasLeakEffect")?.SetValue(t, new GameObject("Leak"));
		return t;
	}

	/// <summary>
	/// The spike at Top costs 10, and the secret trigger there sets SecretTripped. The three timed
	/// hazards are gone after 1.6 s. The tower survives until both targets are inactive and then
	/// explodes. The burning box drops to 97, its flames stop emitting, then it drops to 96 and the
	/// fire object is destroyed.
	/// </summary>
	[Fact]
	public void HazardsTheTowerAndTheSecret()
	{
		var player = StartLevel();
		var burning = Box("Enemy", On(0, -20));
		var fire = new GameObject("Fire");
		fire.AddComponent<BurnEffect>();
		var flames = new GameObject("Flames").AddComponent<ParticleEmitter>();
		flames.transform.parent = fire.transform;
		fire.transform.parent = burning.transform;
		Hazard<Spike>(Top);
		Hazard<SecretTrigger>(Top);
		Component[] timed = { Hazard<SpikeBall>(On(20, 0)), Hazard<LightningBolt>(On(-20, 0)), Hazard<Arrows>(On(20, 20)) };
		var tower = new GameObject("Tower").AddComponent<PowerTower>();
		tower.TargetArray = new[] { new GameObject("T1"), new GameObject("T2") };
		tower.ExlopsionEffect = Prefab("TowerBoom");
		Frame();
		Assert.Equal(90, player.CurHealth);
		Assert.Equal(1, PlayerPrefsZALNOLIA.getInt("SecretTripped"));
		tower.TargetArray[0].SetActive(false);
		Run(1.6f);
		Assert.All(timed, t => Assert.False(t));
		Assert.True(tower);
		tower.TargetArray[1].SetActive(false);
		Frame();
		Assert.False(tower);
		Assert.NotNull(GameObject.Find("TowerBoom(Clone)"));
		Run(1.7f);
		Assert.Equal(97, burning.CurHealth);
		Assert.False(flames.emit);
		Run(1);
		Assert.Equal(96, burning.CurHealth);
		Assert.False(fire);
		var coin = new GameObject("Coin");
		// A second secret trigger, placed away from the player, must still hide its coins.
		Hazard<SecretTrigger>(On(0, 40)).coinsArray = new[] { coin };
		Frame();
		Assert.False(coin.activeSelf);
	}

	/// <summary>
	/// The player runs forward while attacking when the bomb lands on it. The knockout must stop
	/// the attack, swap the walk clip to koWalk and slow the player below 3. After the five seconds
	/// the clip is cleared and speed rises above 5, and a KnockOutBall then knocks the player out
	/// again.
	/// </summary>
	[Fact]
	public void AHypnoBombOrBallKnocksOutForFiveSeconds()
	{
		var player = StartLevel();
		var bomb = Missile<HypnoBomb>("Hypno");
		var ko = Prefab("KnockOut").AddComponent<KnockOut>();
		ko.knockoutEffect = Prefab("Stars");
		ko.KnockOutWalk = Clip("koWalk");
		ko.KnockOutLeft = ko.KnockOutRight = Clip("koSide");
		bomb.KnockOutObj = ko.gameObject;
		QueueTouches(T(0, Began, 300, 300), T(5, Began, 1164, 114));
		SetTouches(T(0, Moved, 300, 400), T(5, Stationary, 1164, 114));
		Run(0.6f);
		Still(bomb, player.transform.position);
		Run(1);
		var model = player.MainModel.animation;
		Assert.True(player.GetKnockedOut());
		Assert.False(player.isAttacking);
		Assert.Equal("koWalk", model["walk"].clip.name);
		Assert.True(player.rigidbody.velocity.magnitude < 3);
		Run(4.5f);
		Assert.False(player.GetKnockedOut());
		Assert.Null(model["walk"].clip);
		Assert.True(player.rigidbody.velocity.magnitude > 5);
		Hazard<KnockOutBall>(player.transform.position).KnockOutObj = ko.gameObject;
		Run(0.1f);
		Assert.True(player.GetKnockedOut());
	}

	/// <summary>
	/// Two hint keys and a 5-coin pickup are spawned at Top, where the player stands, and two
	/// frames collect them. The coins grow by 5, HintKey counts 2 and completes the side goal that
	/// needs 2, and both the hint display and the crate show icons[2].
	/// </summary>
	[Fact]
	public void PickupsGiveCoinsAndCountForGoalsAndHints()
	{
		var player = StartLevel();
		Texture[] icons = { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		var hints = new GameObject("Hints").AddComponent<GUITexture>().gameObject.AddComponent<HintProgress>();
		hints.Icons = icons;
		var box = Hazard<HintBox>(On(0, 30));
		box.TrackRefName = "HintKey";
		box.crateTextures = icons;
		(box.cratePath = new GameObject("Crate")).AddComponent<Renderer>();
		var goal = Prefab("Goal");
		var g = goal.AddComponent<GoalCollectableObject>();
		g.GoalRefName = g.TrackedObjectsRefName = "HintKey";
		g.AmountNeeded = 2;
		GoalTracker.SetupSideGoals(new[] { goal });
		int coins = GameData.GetCurrentPlayerOverallCoins();
		GameObject[] picked = { Pickup("HintKey", 0), Pickup("HintKey", 0), Pickup("Coin", 5) };
		picked = System.Array.ConvertAll(picked, p => (GameObject)Object.Instantiate(p, Top, Quaternion.identity));
		Frame();
		Frame();
		Assert.All(picked, p => Assert.False(p));
		Assert.Equal(coins + 5, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(2, Count("HintKey"));
		Assert.True(GoalTracker.GetCurActiveSideGoals()[0].isComplete);
		Assert.Same(icons[2], hints.guiTexture.texture);
		Assert.Same(icons[2], box.cratePath.renderer.material.mainTexture);
	}

	/// <summary>
	/// A stopped game ignores the stick, so the player stays within 0.1 of Top and idles. In editor
	/// mode the axes and mouse drive instead. At Top * 1.2, which is 62.4 from the centre,
	/// horizontal speed stays below 0.1 while airborne even though the player attacks; after
	/// landing the player moves and turns.
	/// </summary>
	[Fact]
	public void NoInputStoppedOrAloftAndEditorKeys()
	{
		var player = StartLevel();
		GameData.SetIsGameStopped(true);
		QueueTouches(T(0, Began, 300, 300));
		SetTouches(T(0, Moved, 300, 400));
		Run(0.5f);
		Assert.True(Vector3.Distance(player.transform.position, Top) < 0.1f);
		Assert.True(player.MainModel.animation.IsPlaying("idle"));
		GameData.SetIsGameStopped(false);
		ClearTouches();
		SetEditor(true);
		SetAxis("Vertical", 1);
		SetAxis("Mouse X", 0.1f);
		SetMouseButton(0, true);
		player.transform.position = Top * 1.2f;
		Run(0.4f);
		var v = player.rigidbody.velocity;
		Assert.True(v.x * v.x + v.z * v.z < 0.01f && player.isAttacking);
		Run(2);
		Assert.True(Vector3.Distance(player.transform.position, Top) > 3);
		Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) > 30);
	}

	/// <summary>
	/// The gatling plays the 0.5 s rev clip with the barrels spinning, then the loop clip.
	/// Releasing touch 5 plays the end clip, and the spin stops afterwards.
	/// </summary>
	[Fact]
	public void GatlingFlameGunAndTelekinesis()
	{
		var gatling = Weapon<GatlingGun>("Gatling", 5, 30);
		gatling.StartAudio = new AudioClip { name = "rev", length = 0.5f };
		gatling.LoopAudio = new AudioClip { name = "loop" };
		gatling.EndAudio = new AudioClip { name = "end", length = 0.2f };
		(gatling.gunAniPath = Child(gatling.gameObject, "Barrels")).AddComponent<Animation>().clip = Clip("spin");
		var player = StartLevel(null, gatling);
		player.SetWeaponMode("shoot");
		PressAttack();
		Run(0.6f);
		var sound = GameObject.Find("Gatling(Clone)").audio;
		var spin = GameObject.Find("Barrels").animation;
		Assert.True(sound.isPlaying && sound.clip.name == "rev" && spin.isPlaying);
		Run(0.5f);
		Assert.True(sound.isPlaying && sound.clip.name == "loop");
		ClearTouches();
		QueueTouches(T(5, Ended, 1164, 114));
		Run(0.5f);
		Assert.Equal("end", sound.clip.name);
		Run(1);
		Assert.False(spin.isPlaying);
		var flamer = Weapon<FlameGun>("Flamer", 1, 10);
		(flamer.shootEffect = Child(flamer.gameObject, "Fire")).AddComponent<ParticleEmitter>();
		flamer.audio.clip = new AudioClip();
		flamer = Spawn(flamer, 0, 0);
		var fire = flamer.GetComponentInChildren<ParticleEmitter>();
		Frame();
		// The flame gun follows isAttacking frame by frame: emitting and sounding while set, both
		// off once cleared.
		flamer.isAttacking = true;
		Frame();
		Assert.True(fire.emit && flamer.audio.isPlaying);
		flamer.isAttacking = false;
		Frame();
		Assert.False(fire.emit || flamer.audio.isPlaying);
		var mind = Weapon<Telekinesis>("Mind", 1, 10);
		mind.shootEffect = Prefab("Wave");
		// The telekinesis wave must attach to the given target and be gone within 0.8 seconds.
		Spawn(mind, 0, 0).TriggerEffect(player.gameObject);
		Assert.Equal(player.transform, GameObject.Find("Wave(Clone)").transform.parent);
		Run(0.8f);
		Assert.Null(GameObject.Find("Wave(Clone)"));
	}

	/// <summary>
	/// 50 damage starts a leak on both hazards. The barrel explodes between 4.8 and 5.1 seconds,
	/// costs the box 5 away 50 and counts once, while the fuel remains.
	/// </summary>
	[Fact]
	public void ABarrelLeaksThenBlowsAndFuelLeaks()
	{
		StartLevel();
		var barrel = Hazard<ExplosiveBarrel>(On(0, 25));
		var fuel = Hazard<ExplosiveFuel>(On(0, -25));
		barrel.TrackRefName = "Barrel";
		var near = Box("Explosive", On(5, 25));
		Frame();
		Hit(barrel, 50);
		Hit(fuel, 50);
		Frame();
		Assert.True(barrel.GasLeakEffect.activeSelf && fuel.GasLeakEffect.activeSelf);
		Run(4.8f);
		Assert.True(barrel);
		Run(0.3f);
		Assert.False(barrel);
		Assert.Equal(50, near.CurHealth);
		Assert.Equal(1, Count("Barrel"));
		Assert.True(fuel);
	}

	/// <summary>
	/// Each effect is checked after a frame: the hit sound and the animation play, and the speed is
	/// randomised between 0.7 and 1.5. By 0.35 s the fader has gone negative, the UVs have scrolled
	/// and the quick objects are gone. The slow ones go by 1.55 s, and SM itself by 5.05 s.
	/// </summary>
	[Fact]
	public void TheSmallEffectsActAndGo()
	{
		var hit = (GameObject)Object.Instantiate(Effect<HitEffect>("Hit"));
		GameObject[] quick = { new GameObject("B"), new GameObject("A") }, slow = { new GameObject("D"), new GameObject("N") };
		// The BulletHit type is looked up by name in the assembly that holds Missile.
		quick[0].AddComponent(typeof(Missile).Assembly.GetType("BulletHit"));
		quick[1].AddComponent<AutoDestroy>().time = 0.3f;
		slow[0].AddComponent<DeathEffect>();
		slow[1].AddComponent<DeathEffect_Native>();
		var sm = new GameObject("SM");
		sm.AddComponent<Renderer>();
		sm.AddComponent<Animation>().clip = Clip("a");
		sm.animation.AddClip(Clip("b"), "b");
		sm.AddComponent<SM_animRandomizer>().animList = new[] { Clip("a"), Clip("b") };
		sm.AddComponent<SM_animSpeedRandomizer>();
		sm.AddComponent<SM_TransRimShaderFader>();
		sm.AddComponent<SM_UVScroller>();
		sm.AddComponent<SM_destroyThisTimed>();
		Frame();
		Assert.True(hit.audio.isPlaying && sm.animation.isPlaying);
		Assert.InRange(sm.animation["a"].speed, 0.7f, 1.5f);
		Run(0.35f);
		Assert.True(sm.renderer.material.GetFloat("_AllPower") < 0);
		Assert.True(sm.renderer.material.GetTextureOffset("_MainTex").y > 0.1f);
		Assert.All(quick, q => Assert.False(q));
		Run(1.2f);
		Assert.All(slow, q => Assert.False(q));
		Run(3.5f);
		Assert.False(sm);
	}
}

/*
 * Builds test objects through Host.Prefab and fills in the fields each level or boss script reads,
 * so tests can spawn them without scene assets. Many objects come from Fx, which tags each with
 * its own name. Count later finds instantiated copies by that tag and the "(Clone)" suffix that
 * Instantiate adds to names. Level builds the planet, camera, HUD and player and registers the
 * achievement popup as a resource. Boss fills the fields every BossAI shares, the per-boss
 * builders add their own parts on top, and Spawn instantiates a built prefab on the planet's top.
 */
using System.Linq;
using UnityEngine;

/// <summary>A small planet level with a player, and boss prefabs built as their prefabs hold them.</summary>
public static class BossScene
{
	/// <summary>An effect or thrown object, tagged with its name so the test can count its copies.</summary>
	public static GameObject Fx(string name)
	{
		GameObject go = Host.Prefab(name);
		go.tag = name;
		return go;
	}

	/// <summary>
	/// Counts objects found by tag (the name itself, unless a tag is given, as for missiles
	/// retagged Missile) whose name is the name plus "(Clone)", so the built prefab itself is
	/// excluded.
	/// </summary>
	public static int Count(string name, string tag = null)
	{
		return GameObject.FindGameObjectsWithTag(tag ?? name).Count(g => g.name == name + "(Clone)");
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		// The local position is set after parenting so it is relative to the parent.
		GameObject go = Host.Prefab(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static AnimationClip Clip(string name) { return new AnimationClip { name = name }; }

	/// <summary>The planet, the main camera, the HUD's objective markers and the player (its own set-up is left out).</summary>
	public static MainPlayer Level()
	{
		// Planet of radius 20 with the gravity attractor, which is why surface positions
		// throughout the tests use y 21.
		GameObject planet = new GameObject("Planet");
		planet.tag = "Planet";
		planet.AddComponent<FauxGravityAttractor>();
		planet.AddComponent<SphereCollider>().radius = 20;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Only the tag matters; BossTests looks for the HUDSpawnerMarker under this object.
		new GameObject("Objective Markers").tag = "HUD Objective Markers";
		MainPlayer main = Character<MainPlayer>("Player", "Player", new Vector3(0, 21, 15)).GetComponent<MainPlayer>();
		// The popup's two text children each get a GUIText and a HUDElementText, and the popup is
		// registered with Host under its resource path so that code loading that path receives it.
		GameObject popup = Fx("AchievementPopup");
		AchievementBarPopup bar = popup.AddComponent<AchievementBarPopup>();
		bar.TextTopPath = Child(popup, "Top", Vector3.zero);
		bar.TextTopPath.AddComponent<GUIText>();
		bar.TextTopPath.AddComponent<HUDElementText>();
		bar.TextBottomPath = Child(popup, "Bottom", Vector3.zero);
		bar.TextBottomPath.AddComponent<GUIText>();
		bar.TextBottomPath.AddComponent<HUDElementText>();
		Host.Resource("Prefabs/GUI/AchievementPopup", popup);
		GameObject hud = Fx("HUD");
		hud.tag = "HUD";
		// Timer reads this component's timer text, and the game-over popup starts inactive.
		PlayerHUD ph = hud.AddComponent<PlayerHUD>();
		ph.timer = Child(hud, "Timer", Vector3.zero).AddComponent<GUIText>();
		ph.GameOverPopupObj = Child(hud, "GameOver", Vector3.zero);
		ph.GameOverPopupObj.AddComponent<GameOverPopup>();
		ph.GameOverPopupObj.SetActive(false);
		ph.TimeUpTitle = Child(hud, "TimeUp", Vector3.zero);
		ph.DeathTitle = Child(hud, "Died", Vector3.zero);
		Object.Instantiate(hud);
		main.ReviveEffect = Fx("ReviveFx");
		return main;
	}

	public static BossCamera Camera(GameObject root)
	{
		// Boss camera at (0, 5, 10) from the root, with two taunt and two death path points; the
		// first of each matches the camera's own start.
		GameObject cam = Child(root, "BossCam", new Vector3(0, 5, 10));
		cam.AddComponent<Camera>();
		BossCamera bc = cam.AddComponent<BossCamera>();
		bc.CameraPathTaunt = new[] { Child(root, "Taunt0", new Vector3(0, 5, 10)), Child(root, "Taunt1", new Vector3(0, 3, 6)) };
		bc.CameraPathDeath = new[] { Child(root, "Death0", new Vector3(0, 5, 10)), Child(root, "Death1", new Vector3(0, 3, 6)) };
		return bc;
	}

	/// <summary>A boss prefab with its model, camera, collectable, effects, clips and targets.</summary>
	public static T Boss<T>(string name, int targets) where T : BossAI
	{
		GameObject root = Host.Prefab(name);
		T boss = root.AddComponent<T>();
		// The cast expects the root's collider to be a BoxCollider once T is added. It becomes a
		// 4-unit trigger that the touch test walks into, and a radius-1 sphere is added alongside
		// it.
		BoxCollider touch = (BoxCollider)boss.collider;
		touch.isTrigger = true;
		touch.size = new Vector3(4, 4, 4);
		root.AddComponent<SphereCollider>().radius = 1;
		// The reference name is the type name, which the tests pass to GoalTracker to read the
		// kill count.
		boss.ReferenceName = typeof(T).Name;
		boss.BossAnimationPath = Child(root, "Model", Vector3.zero);
		boss.BossAnimationPath.AddComponent<Animation>();
		boss.MainModelParts = new[] { boss.BossAnimationPath };
		Child(root, "CollectablePosition", new Vector3(0, 2, 0));
		boss.CollectableItem = Fx("Collectable");
		// The collectable's collider starts disabled; the death tests expect it to be enabled once
		// the boss finishes dying.
		boss.CollectableItem.AddComponent<BoxCollider>().enabled = false;
		boss.HUDMarker = Fx("Marker");
		boss.HUDMarker.AddComponent<HUDSpawnerMarker>();
		boss.BurningEffect = Fx("Burning");
		boss.DeathEffect = Fx("BossDeathFx");
		boss.AttackAnimation = Clip("Attack");
		boss.TauntAnimation = Clip("Taunt");
		boss.DeathAnimation = Clip("Death");
		boss.BossMusic = new AudioClip { name = "BossMusic" };
		boss.BossTauntSound = new AudioClip { name = "Taunt" };
		boss.DeathSound = new AudioClip { name = "DeathSound" };
		boss.BossCameraObject = Camera(root).gameObject;
		// Targets sit at x = i * 2 - 1 (for two targets, -1 and 1), one up and one forward. Each
		// gets four damage textures, one per stage the target test walks through.
		boss.TargetsArray = new GameObject[targets];
		for (int i = 0; i < targets; i++) {
			GameObject t = boss.TargetsArray[i] = Child(root, "Target" + i, new Vector3(i * 2 - 1, 1, 1));
			t.tag = "BossTarget";
			t.AddComponent<BoxCollider>();
			t.AddComponent<Renderer>();
			BossTarget bt = t.AddComponent<BossTarget>();
			bt.DamagedTargets = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
			bt.DestroyEffect = Fx("TargetFx");
		}
		return boss;
	}

	public static T Spawn<T>(T prefab) where T : Component
	{
		// Places the copy at (0, 21, 0), the planet's top, with no rotation; the cast is needed
		// because Instantiate returns Object.
		return (T)Object.Instantiate(prefab, new Vector3(0, 21, 0), Quaternion.identity);
	}

	/// <summary>The seconds the HUD's timer shows.</summary>
	public static int Timer()
	{
		// Parses "minutes:seconds", so "1:05" gives 1 * 60 + 5 = 65; text without a colon makes
		// t[1] throw.
		string[] t = GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>().timer.text.Split(':');
		return int.Parse(t[0]) * 60 + int.Parse(t[1]);
	}

	public static void Hit(GameObject target, float amount)
	{
		// Delivered through SendMessage, so whichever component on the target has InflictDamage
		// receives it, with the weapon named Test.
		target.SendMessage("InflictDamage", new DamageInfo { DamageAmount = amount, WeaponRefName = "Test" });
	}

	static GameObject Part(GameObject root, string name, float x, float z)
	{
		return Child(root, name, new Vector3(x, 0, z));
	}

	/// <summary>A missile prefab flying at the given speed.</summary>
	public static GameObject Missile<T>(string name) where T : Missile
	{
		GameObject go = Fx(name);
		// Retagged Missile after Fx, so missiles are counted with Count(name, "Missile"); it gets
		// a trigger sphere, a Rigidbody without gravity and a lifeSpan of 5.
		go.tag = "Missile";
		go.AddComponent<T>().lifeSpan = 5;
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<SphereCollider>().isTrigger = true;
		return go;
	}

	public static ClownBoss Clown()
	{
		ClownBoss boss = Boss<ClownBoss>("Clown", 2);
		GameObject root = boss.gameObject;
		boss.ClownPath = Child(root, "ClownModel", Vector3.zero);
		boss.ClownPath.AddComponent<Animation>();
		boss.ClownDanceAni = Clip("Dance");
		boss.ClownThrowAni = Clip("Throw");
		// Two throw points 2.6 ahead, either side of centre; the clown test expects one pie from
		// each.
		boss.PieThrowPos = new[] { Part(root, "Throw0", -0.4f, 2.6f), Part(root, "Throw1", 0.4f, 2.6f) };
		boss.PieAmmo = Missile<PieMissile>("Pie");
		return boss;
	}

	public static FireBreatherBoss FireBreather()
	{
		FireBreatherBoss boss = Boss<FireBreatherBoss>("FireBreather", 1);
		boss.LaunchPOS = Part(boss.gameObject, "Launch", 0, 2.6f);
		boss.FireEffectPath = Part(boss.gameObject, "Fire", 0, 2.6f);
		boss.FireEffectPath.AddComponent<ParticleEmitter>();
		boss.FauxFireBullet = Fx("FireBullet");
		return boss;
	}

	public static T FortuneTeller<T>() where T : FortuneTellerBoss
	{
		T boss = Boss<T>("FortuneTeller", 1);
		boss.ShootPOSpath = Part(boss.gameObject, "Shoot", 0, 2.6f);
		boss.MissleObject = Missile<Bullet>("Hypno");
		boss.BombObject = Fx("Bomb");
		boss.TargetingObject = Fx("Targeting");
		boss.OverHeadEffect = Child(boss.gameObject, "OverHead", new Vector3(0, 3, 0));
		return boss;
	}

	public static LotLizardBoss LotLizard()
	{
		LotLizardBoss boss = Boss<LotLizardBoss>("LotLizard", 1);
		boss.BarrelThrowerPath = Part(boss.gameObject, "Thrower", 0, 0);
		// The roll clip is registered under the name whose speed the lot lizard test reads.
		boss.BarrelThrowerPath.AddComponent<Animation>().AddClip(Clip("Roll"), "Barrel-Roller-Main-v2");
		boss.BarrelObject = Fx("Barrel");
		boss.BarrelRollPoints = new[] { Part(boss.gameObject, "Roll0", -3, 3), Part(boss.gameObject, "Roll1", 3, 3) };
		return boss;
	}

	public static T StrongMan<T>() where T : BossAI
	{
		T boss = Boss<T>("StrongMan", 1);
		GameObject hit = Fx("GroundHit");
		// The spikes clip is registered under BossGroundSpikes, the name the strong-man test
		// expects playing; the Spike child's AudioSource is what PlaySound 0 plays.
		hit.AddComponent<Animation>().AddClip(Clip("Spikes"), "BossGroundSpikes");
		hit.AddComponent<BossGroundSpikes>();
		GameObject spike = Child(hit, "Spike", Vector3.zero);
		spike.AddComponent<AudioSource>().clip = new AudioClip();
		hit.AddComponent<GroundSpikeAnimation>().SpikeArray = new[] { spike };
		GameObject pos = Part(boss.gameObject, "HitPos", 0, 3);
		GameObject sound = Part(boss.gameObject, "SpikeSound", 0, 3);
		sound.AddComponent<AudioSource>().clip = new AudioClip();
		// The fields are set through the concrete types, so whichever pattern matches fills its
		// own; SpikeSoundArray is set only for StrongManBoss.
		if (boss is StrongManBoss s) { s.GroundHitEffect = hit; s.GroudHitPOS = pos; s.SpikeSoundArray = new[] { sound }; }
		if (boss is StrongManBoss2 s2) { s2.GroundHitEffect = hit; s2.GroudHitPOS = pos; }
		return boss;
	}

	/// <summary>An enemy whose own set-up (issue 7's) is left off.</summary>
	public static GameObject Minion()
	{
		GameObject m = Fx("Minion");
		// The AIController is added but disabled, so the minion stays still and serves as an
		// object to count.
		m.AddComponent<AIController>().enabled = false;
		return m;
	}

	/// <summary>The boss ship in the level, with two power towers, its shield, models and effects.</summary>
	public static BossShipSpawner Ship()
	{
		GameObject go = new GameObject("BossShip");
		// The ship sits on the surface at z -20 with spawning off, and its intro is expected to
		// turn spawning on. BossShip is the tracker name the level test reads after the ship's
		// death.
		go.transform.position = new Vector3(0, 21, -20);
		go.AddComponent<BoxCollider>();
		BossShipSpawner ship = go.AddComponent<BossShipSpawner>();
		ship.SpawnerEnabled = false;
		ship.TrackerRefName = "BossShip";
		ship.CommonSpawnable = new[] { Minion() };
		ship.SpawnEffect = Fx("SpawnFx");
		ship.SpawnLocationRef = Child(go, "SpawnAt", new Vector3(0, 0, 3));
		ship.BossCameraObject = Camera(go).gameObject;
		ship.IntroCharPath = Child(go, "IntroChar", Vector3.zero);
		ship.IntroCharPath.AddComponent<Animation>().AddClip(Clip("Walk"), "walking_backwards_w_object");
		ship.ShipModelPath = Child(go, "ShipModel", Vector3.zero);
		ship.ShipDeathModel = Fx("ShipWreck");
		// Two damage effects, one per destroyed tower, counted as ShipDamage0 and ShipDamage1.
		ship.DamageEffect = new[] { Fx("ShipDamage0"), Fx("ShipDamage1") };
		ship.DeathEffect = Fx("ShipBlast");
		ship.DroppedObject = Fx("ShipDrop");
		ship.ShieldObject = Child(go, "Shield", Vector3.zero);
		ship.TentModelPath = Child(go, "Hull", Vector3.zero);
		ship.TentModelPath.AddComponent<Renderer>();
		ship.DamagedTexturesFull = new Material();
		ship.DamagedTexturesMid = new Material();
		ship.DamagedTexturesLow = new Material();
		ship.PowerTowerParent = Child(go, "Towers", Vector3.zero);
		ship.PowerTowerParent.AddComponent<Animation>().AddClip(Clip("Take"), "C4D Animation Take");
		// Towers stand at x -3 and 3 under the tower parent. Each tower's target is a child of the
		// ship root, and deactivating that target is how the level test destroys the tower.
		for (int i = 0; i < 2; i++) {
			PowerTower tower = Child(ship.PowerTowerParent, "Tower" + i, new Vector3(i * 6 - 3, 0, 0)).AddComponent<PowerTower>();
			tower.TargetArray = new[] { Child(go, "TowerTarget" + i, Vector3.zero) };
			tower.ExlopsionEffect = Fx("TowerBlast");
		}
		return ship;
	}

	public static GameObject Character<T>(string name, string tag, Vector3 position) where T : CharacterClass
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		T c = go.AddComponent<T>();
		// The character script is disabled and its rigidbody's gravity is turned off; the
		// rigidbody is expected to be present once T is added.
		c.enabled = false;
		c.rigidbody.useGravity = false;
		c.MainModel = Child(go, name + "Model", Vector3.zero);
		c.MainModel.AddComponent<Animation>();
		return go;
	}
}

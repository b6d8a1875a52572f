/*
 * Builds in code the game objects that the play tests load as a level: the planet, player start
 * and camera, and the player, enemy, weapon, missile, pickup, spawner-tent, popup and HUD prefabs,
 * each given the components and references its game scripts read. The helpers compose: Weapon
 * attaches a hit effect from Effect, Gun builds on Weapon and Missile, Enemy calls Body, Skin and
 * Pickup, and Hud nests GUI textures under Child objects. Popups registers its prefabs under
 * resource paths, and PlayTests hands BuildLevel to Scene when it registers level 3. Positions
 * derive from the ground radius R, and actors are placed two units above that surface.
 */
using UnityEngine;
using static UnityEngine.Host;

/// <summary>The objects a level holds, built in code as the scene and the prefabs hold them.</summary>
public static class PlayScene
{
	/// <summary>
	/// Radius of the ground sphere collider; Top is two units above it on the y axis, (0, 52, 0),
	/// where the player start sits.
	/// </summary>
	public const float R = 50;
	public static readonly Vector3 Top = new Vector3(0, R + 2, 0);

	/// <summary>
	/// Every clip has a length of 1. Tests later compare clip names, for example the weapon-named
	/// death clip.
	/// </summary>
	public static AnimationClip Clip(string name) { return new AnimationClip { name = name, length = 1 }; }

	/// <summary>
	/// Makes a Prefab and parents it under the given object; every nested part in this class goes
	/// through here.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		var go = Prefab(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The inset sets the texture's pixel rect, for example a 200-wide health bar, which PlayTests
	/// expects to read 80 wide at 40 health.
	/// </summary>
	static GUITexture Gui(GameObject parent, string name, Rect inset)
	{
		var t = Child(parent, name).AddComponent<GUITexture>();
		t.pixelInset = inset;
		return t;
	}

	/// <summary>
	/// The AudioSource is added before T. Only the component that T actually is gets set up: a
	/// HitEffect receives one sound clip and an AutoDestroy a time of 1, and other types get no
	/// extra setup.
	/// </summary>
	public static GameObject Effect<T>(string name) where T : Component
	{
		var go = Prefab(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<T>();
		if (go.GetComponent<HitEffect>()) go.GetComponent<HitEffect>().SoundEffect = new[] { new AudioClip() };
		if (go.GetComponent<AutoDestroy>()) go.GetComponent<AutoDestroy>().time = 1;
		return go;
	}

	/// <summary>
	/// A child holding a GUIText plus HUDElementText; the popups keep the GameObject, not the
	/// component.
	/// </summary>
	static GameObject Text(GameObject parent)
	{
		var go = Child(parent, "Text");
		go.AddComponent<GUIText>();
		go.AddComponent<HUDElementText>();
		return go;
	}

	/// <summary>
	/// The Renderer is added before the TextMesh on the same child, and only the TextMesh is
	/// returned.
	/// </summary>
	static TextMesh Mesh(GameObject parent)
	{
		var go = Child(parent, "Mesh");
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// Registers three GUI prefabs under Prefabs/GUI paths: an achievement bar with two text
	/// children, a title bar with one, and a goal-progress display with two TextMesh children.
	/// </summary>
	public static void Popups()
	{
		var popup = Prefab("AchievementPopup");
		var a = popup.AddComponent<AchievementBarPopup>();
		a.TextTopPath = Text(popup);
		a.TextBottomPath = Text(popup);
		Resource("Prefabs/GUI/AchievementPopup", popup);
		var banner = Prefab("TitleBarPopup");
		banner.AddComponent<TitleBarPopup>().TextTopPath = Text(banner);
		Resource("Prefabs/GUI/TitleBarPopup", banner);
		var progress = Prefab("GoalProgressText");
		var t = progress.AddComponent<GoalProgressText>();
		t.topText = Mesh(progress);
		t.bottomText = Mesh(progress);
		Resource("Prefabs/GUI/GoalProgressText", progress);
	}

	/// <summary>
	/// Uses new GameObject rather than Prefab for each object, so these exist directly in the
	/// loaded scene. Tags are how the tests find them. The ground is a sphere of radius R under the
	/// planet, the start is at Top, and the camera is 10 above the surface and 20 back along -z.
	/// </summary>
	public static void BuildLevel()
	{
		var planet = new GameObject("Planet") { tag = "Planet" };
		planet.AddComponent<FauxGravityAttractor>();
		var ground = new GameObject("Ground") { tag = "Planet Ground" };
		ground.AddComponent<SphereCollider>().radius = R;
		ground.transform.parent = planet.transform;
		new GameObject("PlayerStart") { tag = "Player Start" }.transform.position = Top;
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraActions>();
		cam.transform.position = new Vector3(0, R + 10, -20);
	}

	/// <summary>
	/// The WeaponPOS child is where PlayTests looks for the equipped weapon through
	/// Helpers.FindTransform.
	/// </summary>
	public static GameObject Skin(string name)
	{
		var skin = Prefab(name);
		skin.AddComponent<Animation>();
		skin.AddComponent<AnimationEventsPass>();
		skin.AddComponent<Renderer>();
		Child(skin, "WeaponPOS");
		return skin;
	}

	/// <summary>
	/// Naming hangs off name. The reference name, icon and attack clip use it directly, and the
	/// death override is name + "Death", so an Axe kill is checked as the clip "AxeDeath". Every
	/// weapon gets a "Hit" HitEffect.
	/// </summary>
	public static T Weapon<T>(string name, float damage, float reach) where T : Weapon
	{
		var go = Prefab(name);
		go.AddComponent<AudioSource>();
		var w = go.AddComponent<T>();
		w.ReferenceName = name;
		w.HudIcon = new Texture2D { name = name };
		w.AttackAnimation = Clip(name);
		w.DeathAnimationOverride = Clip(name + "Death");
		w.DamageAmount = damage;
		w.AttackDistance = reach;
		w.HitEffect = Effect<HitEffect>("Hit");
		return w;
	}

	/// <summary>
	/// Missiles are tagged, fly without gravity and hit through a trigger sphere. Each missile
	/// shares an AutoDestroy "BulletHit" effect, which PlayTests finds parented to the target.
	/// </summary>
	public static T Missile<T>(string name) where T : Missile
	{
		var go = Prefab(name);
		go.tag = "Missile";
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<SphereCollider>().isTrigger = true;
		var m = go.AddComponent<T>();
		m.hitEffect = Effect<AutoDestroy>("BulletHit");
		return m;
	}

	/// <summary>
	/// Reach is fixed at 10. The gun launches a Bullet prefab from a "Muzzle" child and shows a
	/// "Flash" effect. The result is typed as the ProjectileWeapon base, not T.
	/// </summary>
	public static ProjectileWeapon Gun<T>(string name, float damage) where T : ProjectileWeapon
	{
		var gun = Weapon<T>(name, damage, 10);
		gun.isLauncher = true;
		gun.launchedItem = Missile<Bullet>("Bullet").gameObject;
		gun.shootEffectPosition = Child(gun.gameObject, "Muzzle");
		gun.shootEffect = Effect<AutoDestroy>("Flash");
		return gun;
	}

	/// <summary>
	/// Shared by Player and Enemy: rotation is frozen, and the capsule is 4 tall with radius 1.
	/// </summary>
	static void Body(GameObject go, string tag)
	{
		go.tag = tag;
		go.AddComponent<Rigidbody>().freezeRotation = true;
		var c = go.AddComponent<CapsuleCollider>();
		c.height = 4;
		c.radius = 1;
	}

	/// <summary>
	/// Scales the direction (x, R + 2, z) to length R + 2, so the point lies on the 52 shell. On(0,
	/// 0) equals Top, and On(10, 0) is about (9.82, 51.07, 0).
	/// </summary>
	public static Vector3 On(float x, float z) { return new Vector3(x, R + 2, z).normalized * (R + 2); }

	public static GameObject Player()
	{
		var go = Prefab("Player");
		Body(go, "Player");
		go.AddComponent<MainPlayer>().ReviveEffect = Prefab("ReviveEffect");
		return go;
	}

	/// <summary>
	/// A trigger sphere tagged Powerup that carries a tracked name and a coin amount; the coin
	/// amount may be 0, as for hint keys.
	/// </summary>
	public static GameObject Pickup(string track, int coins)
	{
		var go = Prefab("Pickup");
		go.tag = "Powerup";
		go.AddComponent<SphereCollider>().isTrigger = true;
		var p = go.AddComponent<PowerUp>();
		p.TrackRefName = track;
		p.CoinAmount = coins;
		return go;
	}

	/// <summary>
	/// The weapon slot is chosen by type. A ProjectileWeapon fills GunWeapon and switches the
	/// attack type to Shooting; anything else fills MeleeWeapon. Each enemy gets three death
	/// sounds, a single 5-coin drop and a "Poof" death effect.
	/// </summary>
	public static T Enemy<T>(string name, Weapon weapon) where T : AIController
	{
		var go = Prefab(name);
		Body(go, "Enemy");
		var ai = go.AddComponent<T>();
		ai.ReferenceName = name;
		ai.MainModel = Skin(name + "Model");
		ai.deathAnimation = Clip("death");
		if (weapon is ProjectileWeapon) { ai.GunWeapon = weapon.gameObject; ai.CurAttackType = CharacterClass.AttackType.Shooting; }
		else ai.MeleeWeapon = weapon.gameObject;
		ai.DeathSound = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		ai.DropablePowerUps = new[] { Pickup("Coin", 5) };
		ai.DeathEffect = Prefab("Poof");
		ai.DeathEffect.AddComponent<DeathEffect>();
		return ai;
	}

	/// <summary>
	/// Adds one Waypoint child per point, in argument order; with no points the handler has no
	/// children.
	/// </summary>
	public static WaypointHandler Path(params Vector3[] points)
	{
		var path = new GameObject("Path").AddComponent<WaypointHandler>();
		foreach (Vector3 p in points)
		{
			var wp = new GameObject("Waypoint");
			wp.AddComponent<Waypoint>();
			wp.transform.position = p;
			wp.transform.parent = path.transform;
		}
		return path;
	}

	/// <summary>
	/// The spawner starts disabled with a spawn rate of 0.6 and spawns at a "Door" child. Its three
	/// damage materials are named Full, Mid and Low, which PlayTests reads back after hits. Common
	/// and rare lists share one single-enemy array, and the same enemy is the drop.
	/// </summary>
	public static EnemySpawner Tent(GameObject enemy)
	{
		var go = Prefab("Tent");
		go.tag = "Spawner";
		go.AddComponent<BoxCollider>();
		var s = go.AddComponent<EnemySpawner>();
		s.SpawnerEnabled = false;
		s.spawnRate = 0.6f;
		s.SpawnLocationRef = Child(go, "Door");
		s.SpawnEffect = Prefab("Smoke");
		s.TentModelPath = Child(go, "Model");
		s.TentModelPath.AddComponent<Renderer>();
		s.DamagedTexturesFull = new Material { name = "Full" };
		s.DamagedTexturesMid = new Material { name = "Mid" };
		s.DamagedTexturesLow = new Material { name = "Low" };
		s.SpawnerHUDMarker = Prefab("Marker");
		s.SpawnerHUDMarker.AddComponent<HUDSpawnerMarker>();
		s.CommonSpawnable = s.RareSpawnable = new[] { enemy };
		s.EnemyDrop = enemy;
		return s;
	}

	/// <summary>
	/// Assembles the HUD that the game master receives. The health bar, enemy health, game-over
	/// popup, titles, stick pads, weapon toggle and marker parent are all children of one tagged
	/// object, and the input controls sit on the root.
	/// </summary>
	public static GameObject Hud()
	{
		var hud = Prefab("HUD");
		hud.tag = "HUD";
		var h = hud.AddComponent<PlayerHUD>();
		h.timer = Child(hud, "Timer").AddComponent<GUIText>();
		h.healthBar = Gui(hud, "HealthBar", new Rect(0, 0, 200, 20));
		h.EnemyHealth = Child(hud, "EnemyHealth");
		var eh = h.EnemyHealth.AddComponent<HUDEnemyHealth>();
		eh.healthGUI = Gui(h.EnemyHealth, "Frame", new Rect(0, 0, 100, 10));
		eh.healthBar = Gui(h.EnemyHealth, "Bar", new Rect(0, 0, 100, 10));
		var over = h.GameOverPopupObj = Child(hud, "GameOver");
		var pop = over.AddComponent<GameOverPopup>();
		pop.RetryBtn = Child(over, "Retry");
		pop.QuitBtn = Child(over, "Quit");
		pop.reviveBtn = Child(over, "Revive");
		pop.reviveBtnPopup = Child(over, "RevivePopup");
		// The game-over popup and both titles start inactive; the death test expects them active
		// after the player dies.
		over.SetActive(false);
		(h.DeathTitle = Child(hud, "DeathTitle")).SetActive(false);
		(h.TimeUpTitle = Child(hud, "TimeUpTitle")).SetActive(false);
		h.LeftSticks = Child(hud, "LeftSticks");
		h.RightSticks = Child(hud, "RightSticks");
		var c = hud.AddComponent<PlayerInputControls>();
		// Each knob is 64 square and centred in its 128 background: 50 + (128 - 64) / 2 = 82, and
		// on the right 1100 + 32 = 1132. PressAttack touches (1164, 114), the centre of the right
		// background.
		c.JoyPadBGLeft = Gui(h.LeftSticks, "BGLeft", new Rect(50, 50, 128, 128));
		c.JoyPadLeft = Gui(h.LeftSticks, "PadLeft", new Rect(82, 82, 64, 64));
		c.JoyPadBGRight = Gui(h.RightSticks, "BGRight", new Rect(1100, 50, 128, 128));
		c.JoyPadRight = Gui(h.RightSticks, "PadRight", new Rect(1132, 82, 64, 64));
		var toggle = h.WeaponToggle = Child(hud, "WeaponToggle");
		toggle.tag = "Weapon Switch Btn";
		toggle.transform.position = new Vector3(0.9f, 0.5f, 0);
		toggle.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		toggle.AddComponent<WeaponSwitchBtn>().IconPath = Gui(toggle, "Icon", new Rect(0, 0, 64, 64)).gameObject;
		// PlayTests counts this child's children to check that each placed tent added one
		// objective marker.
		Child(hud, "Markers").tag = "HUD Objective Markers";
		return hud;
	}
}

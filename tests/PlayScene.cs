using UnityEngine;

/// <summary>The objects a level holds, built in code as the scene and the prefabs hold them.</summary>
public static class PlayScene
{
	public const float R = 50;
	public static readonly Vector3 Top = new Vector3(0, R + 2, 0);

	public static AnimationClip Clip(string name) { return new AnimationClip { name = name, length = 1 }; }

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = Host.Prefab(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GUITexture Gui(GameObject parent, string name, Rect inset)
	{
		GUITexture t = Child(parent, name).AddComponent<GUITexture>();
		t.pixelInset = inset;
		return t;
	}

	public static GameObject Effect<T>(string name) where T : Component
	{
		GameObject go = Host.Prefab(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<T>();
		if (go.GetComponent<HitEffect>()) go.GetComponent<HitEffect>().SoundEffect = new[] { new AudioClip() };
		if (go.GetComponent<AutoDestroy>()) go.GetComponent<AutoDestroy>().time = 1;
		return go;
	}

	static GameObject Text(GameObject parent)
	{
		GameObject go = Child(parent, "Text");
		go.AddComponent<GUIText>();
		go.AddComponent<HUDElementText>();
		return go;
	}

	public static void Popups()
	{
		GameObject popup = Host.Prefab("AchievementPopup");
		AchievementBarPopup a = popup.AddComponent<AchievementBarPopup>();
		a.TextTopPath = Text(popup);
		a.TextBottomPath = Text(popup);
		Host.Resource("Prefabs/GUI/AchievementPopup", popup);
		GameObject banner = Host.Prefab("TitleBarPopup");
		banner.AddComponent<TitleBarPopup>().TextTopPath = Text(banner);
		Host.Resource("Prefabs/GUI/TitleBarPopup", banner);
		GameObject progress = Host.Prefab("GoalProgressText");
		GoalProgressText t = progress.AddComponent<GoalProgressText>();
		t.topText = Child(progress, "Top").AddComponent<TextMesh>();
		t.bottomText = Child(progress, "Bottom").AddComponent<TextMesh>();
		t.topText.gameObject.AddComponent<Renderer>();
		t.bottomText.gameObject.AddComponent<Renderer>();
		Host.Resource("Prefabs/GUI/GoalProgressText", progress);
	}

	public static void BuildLevel()
	{
		GameObject planet = new GameObject("Planet") { tag = "Planet" };
		planet.AddComponent<FauxGravityAttractor>();
		GameObject ground = new GameObject("Ground") { tag = "Planet Ground" };
		ground.AddComponent<SphereCollider>().radius = R;
		ground.transform.parent = planet.transform;
		new GameObject("PlayerStart") { tag = "Player Start" }.transform.position = Top;
		GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraActions>();
		cam.transform.position = new Vector3(0, R + 10, -20);
	}

	public static GameObject Skin(string name)
	{
		GameObject skin = Host.Prefab(name);
		skin.AddComponent<Animation>();
		skin.AddComponent<AnimationEventsPass>();
		skin.AddComponent<Renderer>();
		Child(skin, "WeaponPOS");
		return skin;
	}

	public static T Weapon<T>(string name, float damage, float reach) where T : Weapon
	{
		GameObject go = Host.Prefab(name);
		go.AddComponent<AudioSource>();
		T w = go.AddComponent<T>();
		w.ReferenceName = name;
		w.HudIcon = new Texture2D(1, 1) { name = name };
		w.AttackAnimation = Clip(name);
		w.DeathAnimationOverride = Clip(name + "Death");
		w.DamageAmount = damage;
		w.AttackDistance = reach;
		w.HitEffect = Effect<HitEffect>("Hit");
		return w;
	}

	public static T Missile<T>(string name) where T : Missile
	{
		GameObject go = Host.Prefab(name);
		go.tag = "Missile";
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<SphereCollider>().isTrigger = true;
		T m = go.AddComponent<T>();
		m.hitEffect = Effect<AutoDestroy>("BulletHit");
		return m;
	}

	public static ProjectileWeapon Gun<T>(string name, float damage) where T : ProjectileWeapon
	{
		T gun = Weapon<T>(name, damage, 10);
		gun.isLauncher = true;
		gun.launchedItem = Missile<Bullet>("Bullet").gameObject;
		gun.shootEffectPosition = Child(gun.gameObject, "Muzzle");
		gun.shootEffect = Effect<AutoDestroy>("Flash");
		return gun;
	}

	static void Body(GameObject go, string tag)
	{
		go.tag = tag;
		go.AddComponent<Rigidbody>().freezeRotation = true;
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.height = 4;
		c.radius = 1;
	}

	public static Vector3 On(float x, float z) { return new Vector3(x, R + 2, z).normalized * (R + 2); }

	public static GameObject Player()
	{
		GameObject go = Host.Prefab("Player");
		Body(go, "Player");
		go.AddComponent<MainPlayer>().ReviveEffect = Host.Prefab("ReviveEffect");
		return go;
	}

	public static GameObject Pickup(string track, int coins)
	{
		GameObject go = Host.Prefab("Pickup");
		go.tag = "Powerup";
		go.AddComponent<SphereCollider>().isTrigger = true;
		PowerUp p = go.AddComponent<PowerUp>();
		p.TrackRefName = track;
		p.CoinAmount = coins;
		return go;
	}

	public static T Enemy<T>(string name, Weapon weapon) where T : AIController
	{
		GameObject go = Host.Prefab(name);
		Body(go, "Enemy");
		T ai = go.AddComponent<T>();
		ai.ReferenceName = name;
		ai.MainModel = Skin(name + "Model");
		ai.deathAnimation = Clip("death");
		if (weapon is ProjectileWeapon) { ai.GunWeapon = weapon.gameObject; ai.CurAttackType = CharacterClass.AttackType.Shooting; }
		else ai.MeleeWeapon = weapon.gameObject;
		ai.DeathSound = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		ai.DropablePowerUps = new[] { Pickup("Coin", 5) };
		ai.DeathEffect = Host.Prefab("Poof");
		ai.DeathEffect.AddComponent<DeathEffect>();
		return ai;
	}

	public static WaypointHandler Path(params Vector3[] points)
	{
		WaypointHandler path = new GameObject("Path").AddComponent<WaypointHandler>();
		foreach (Vector3 p in points)
		{
			GameObject wp = new GameObject("Waypoint");
			wp.AddComponent<Waypoint>();
			wp.transform.position = p;
			wp.transform.parent = path.transform;
		}
		return path;
	}

	public static EnemySpawner Tent(GameObject enemy)
	{
		GameObject go = Host.Prefab("Tent");
		go.tag = "Spawner";
		go.AddComponent<BoxCollider>();
		EnemySpawner s = go.AddComponent<EnemySpawner>();
		s.SpawnerEnabled = false;
		s.spawnRate = 0.6f;
		s.SpawnLocationRef = Child(go, "Door");
		s.SpawnEffect = Host.Prefab("Smoke");
		s.TentModelPath = Child(go, "Model");
		s.TentModelPath.AddComponent<Renderer>();
		s.DamagedTexturesFull = new Material { name = "Full" };
		s.DamagedTexturesMid = new Material { name = "Mid" };
		s.DamagedTexturesLow = new Material { name = "Low" };
		s.SpawnerHUDMarker = Host.Prefab("Marker");
		s.SpawnerHUDMarker.AddComponent<HUDSpawnerMarker>();
		s.CommonSpawnable = s.RareSpawnable = new[] { enemy };
		s.EnemyDrop = enemy;
		return s;
	}

	public static GameObject Hud()
	{
		GameObject hud = Host.Prefab("HUD");
		hud.tag = "HUD";
		PlayerHUD h = hud.AddComponent<PlayerHUD>();
		h.timer = Child(hud, "Timer").AddComponent<GUIText>();
		h.healthBar = Gui(hud, "HealthBar", new Rect(0, 0, 200, 20));
		h.EnemyHealth = Child(hud, "EnemyHealth");
		HUDEnemyHealth eh = h.EnemyHealth.AddComponent<HUDEnemyHealth>();
		eh.healthGUI = Gui(h.EnemyHealth, "Frame", new Rect(0, 0, 100, 10));
		eh.healthBar = Gui(h.EnemyHealth, "Bar", new Rect(0, 0, 100, 10));
		h.GameOverPopupObj = Child(hud, "GameOver");
		GameOverPopup pop = h.GameOverPopupObj.AddComponent<GameOverPopup>();
		pop.RetryBtn = Child(h.GameOverPopupObj, "Retry");
		pop.QuitBtn = Child(h.GameOverPopupObj, "Quit");
		pop.reviveBtn = Child(h.GameOverPopupObj, "Revive");
		pop.reviveBtnPopup = Child(h.GameOverPopupObj, "RevivePopup");
		h.GameOverPopupObj.SetActive(false);
		h.DeathTitle = Child(hud, "DeathTitle");
		h.TimeUpTitle = Child(hud, "TimeUpTitle");
		h.DeathTitle.SetActive(false);
		h.TimeUpTitle.SetActive(false);
		h.LeftSticks = Child(hud, "LeftSticks");
		h.RightSticks = Child(hud, "RightSticks");
		PlayerInputControls c = hud.AddComponent<PlayerInputControls>();
		c.JoyPadBGLeft = Gui(h.LeftSticks, "BGLeft", new Rect(50, 50, 128, 128));
		c.JoyPadLeft = Gui(h.LeftSticks, "PadLeft", new Rect(82, 82, 64, 64));
		c.JoyPadBGRight = Gui(h.RightSticks, "BGRight", new Rect(1100, 50, 128, 128));
		c.JoyPadRight = Gui(h.RightSticks, "PadRight", new Rect(1132, 82, 64, 64));
		h.WeaponToggle = Child(hud, "WeaponToggle");
		h.WeaponToggle.tag = "Weapon Switch Btn";
		h.WeaponToggle.transform.position = new Vector3(0.9f, 0.5f, 0);
		h.WeaponToggle.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		h.WeaponToggle.AddComponent<WeaponSwitchBtn>().IconPath = Gui(h.WeaponToggle, "Icon", new Rect(0, 0, 64, 64)).gameObject;
		Child(hud, "Markers").tag = "HUD Objective Markers";
		return hud;
	}
}

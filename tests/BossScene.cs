using UnityEngine;

/// <summary>A small planet level with a player, and boss prefabs built as their prefabs hold them.</summary>
public static class BossScene
{
	public static GameObject Fx(string name) { return Host.Prefab(name); }

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = Host.Prefab(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static AnimationClip Clip(string name) { return new AnimationClip { name = name }; }

	/// <summary>The planet, the main camera, the HUD's objective markers and the player (its own set-up is left out).</summary>
	public static MainPlayer Level()
	{
		GameObject planet = new GameObject("Planet");
		planet.tag = "Planet";
		planet.AddComponent<FauxGravityAttractor>();
		planet.AddComponent<SphereCollider>().radius = 20;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		new GameObject("Objective Markers").tag = "HUD Objective Markers";
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 21, 15);
		player.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		MainPlayer main = player.AddComponent<MainPlayer>();
		main.enabled = false;
		main.rigidbody.useGravity = false;
		main.MainModel = new GameObject("PlayerModel");
		main.MainModel.AddComponent<Animation>();
		main.MainModel.transform.parent = player.transform;
		GameObject popup = Fx("AchievementPopup");
		AchievementBarPopup bar = popup.AddComponent<AchievementBarPopup>();
		bar.TextTopPath = Child(popup, "Top", Vector3.zero);
		bar.TextTopPath.AddComponent<GUIText>();
		bar.TextBottomPath = Child(popup, "Bottom", Vector3.zero);
		bar.TextBottomPath.AddComponent<GUIText>();
		Host.Resource("Prefabs/GUI/AchievementPopup", popup);
		return main;
	}

	public static BossCamera Camera(GameObject root)
	{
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
		BoxCollider touch = (BoxCollider)boss.collider;
		touch.isTrigger = true;
		touch.size = new Vector3(4, 4, 4);
		root.AddComponent<SphereCollider>().radius = 1;
		boss.ReferenceName = name;
		boss.BossAnimationPath = Child(root, "Model", Vector3.zero);
		boss.BossAnimationPath.AddComponent<Animation>();
		boss.MainModelParts = new[] { boss.BossAnimationPath };
		Child(root, "CollectablePosition", new Vector3(0, 2, 0));
		boss.CollectableItem = Fx("Collectable");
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
		return (T)Object.Instantiate(prefab, new Vector3(0, 21, 0), Quaternion.identity);
	}

	public static void Hit(GameObject target, float amount)
	{
		target.SendMessage("InflictDamage", new DamageInfo { DamageAmount = amount, WeaponRefName = "Test" });
	}
}

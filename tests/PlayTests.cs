using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>Boots to the menu with the equipped items registered, then loads a level: the GameMaster places the HUD and the player.</summary>
	static MainPlayer StartLevel(Weapon melee = null, Weapon gun = null)
	{
		melee = melee ?? PlayScene.Weapon<Fists>("Fists", 10, 5);
		gun = gun ?? PlayScene.Gun<SixShooter>("SixShooter", 15);
		PlayerPrefs.SetString("EquippedMelee", melee.name);
		PlayerPrefs.SetString("EquippedProjectile", gun.name);
		Host.Resource("Prefabs/Skins/Cowboy", PlayScene.Skin("Cowboy"));
		Host.Resource("Prefabs/Weapons/Melee/" + melee.name, melee.gameObject);
		Host.Resource("Prefabs/Weapons/Projectile/" + gun.name, gun.gameObject);
		GameMaster master = BootToMenu();
		master.MainPlayerObject = PlayScene.Player();
		master.ThePlayerHUD = PlayScene.Hud();
		Host.Scene("Level", 3, PlayScene.BuildLevel);
		Application.LoadLevel(3);
		Host.Run(0.2f);
		return GameObject.FindWithTag("Player").GetComponent<MainPlayer>();
	}

	static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }

	static Touch T(int id, TouchPhase phase, float x, float y) { return new Touch(id, phase, new Vector2(x, y)); }

	[Fact]
	public void TheLeftStickRunsAndStrafesTheBodyOnThePlanetAndADragTurnsIt()
	{
		MainPlayer player = StartLevel();
		Host.QueueTouches(T(0, TouchPhase.Began, 300, 300), T(1, TouchPhase.Began, 900, 600));
		Host.SetTouches(T(0, TouchPhase.Moved, 360, 400), T(1, TouchPhase.Moved, 910, 600));
		Host.Run(1);

		Assert.Equal(0.5f, player.GetMovementX());
		Assert.Equal(1f, player.GetMovementY());
		Animation model = player.MainModel.animation;
		Assert.True(model.IsPlaying("run") || model.IsPlaying("strafeRight"));
		Vector3 p = player.transform.position;
		Assert.InRange(p.magnitude, PlayScene.R + 1.9f, PlayScene.R + 2.1f);
		Assert.True(Vector3.Angle(player.transform.up, p) < 1);
		Assert.True(Vector3.Distance(p, PlayScene.Top) > 3);
		Assert.True(player.rigidbody.velocity.magnitude <= player.MaxVelocity * 1.15f);
		Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) > 5);
		NoErrors();
	}

	static T Spawn<T>(T prefab, float x, float z) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab.gameObject, PlayScene.On(x, z), Quaternion.identity)).GetComponent<T>();
	}

	static void PressAttack() { Host.QueueTouches(T(5, TouchPhase.Began, 1164, 114)); Host.SetTouches(T(5, TouchPhase.Stationary, 1164, 114)); }

	[Fact]
	public void AMeleeSwingHitsTheEnemyInReachWithThePreferredBonusAndTheHudBarFollowsIt()
	{
		MainPlayer player = StartLevel(PlayScene.Weapon<Axe>("Axe", 20, 5));
		StrongMan clown = Spawn(PlayScene.Enemy<StrongMan>("StrongMan", PlayScene.Weapon<Fists>("Fists", 5, 5)), 0, 3);
		StrongMan far = Spawn(clown, 0, 15);
		PressAttack();
		Host.Run(0.6f);
		Assert.True(player.MainModel.animation.IsPlaying("melee"));

		player.MainModel.SendMessage("TriggerAttack");
		Host.Frame();

		Assert.Equal(70, clown.CurHealth);
		Assert.Equal("Axe", GameObject.Find("Axe(Clone)").GetComponent<Weapon>().ReferenceName);
		Assert.Equal("AxeDeath", clown.MainModel.animation["death"].clip.name);
		Assert.NotNull(GameObject.Find("Hit(Clone)"));
		Assert.True(Vector3.Dot(clown.rigidbody.velocity, Vector3.forward) > 0);
		Assert.Equal(clown.transform, GameObject.FindWithTag("HUD").GetComponent<PlayerHUD>().EnemyHealth.GetComponent<HUDEnemyHealth>().target);
		Assert.Equal(100, far.CurHealth);
		NoErrors();
	}
}

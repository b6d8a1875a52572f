using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	static ClownBoss Clown()
	{
		ClownBoss boss = BossScene.Boss<ClownBoss>("Clown", 2);
		GameObject root = boss.gameObject;
		boss.ClownPath = BossScene.Child(root, "Clown", Vector3.zero);
		boss.ClownPath.AddComponent<Animation>();
		boss.ClownDanceAni = BossScene.Clip("Dance");
		boss.ClownThrowAni = BossScene.Clip("Throw");
		boss.PieThrowPos = new[] { BossScene.Child(root, "Throw0", new Vector3(-1, 2, 2)), BossScene.Child(root, "Throw1", new Vector3(1, 2, 2)) };
		boss.PieAmmo = BossScene.Fx("Pie");
		boss.PieAmmo.AddComponent<PieMissile>().lifeSpan = 5;
		boss.PieAmmo.AddComponent<Rigidbody>().useGravity = false;
		boss.PieAmmo.AddComponent<SphereCollider>().isTrigger = true;
		return boss;
	}

	[Fact]
	public void IntroRegistersTheBossThenTauntsWithTheGameStoppedThenTheBossTurnsToThePlayer()
	{
		BootToMenu();
		MainPlayer player = BossScene.Level();
		ClownBoss boss = BossScene.Spawn(Clown());
		Host.Frame();

		HUDSpawnerMarker marker = GameObject.FindWithTag("HUD Objective Markers").GetComponentInChildren<HUDSpawnerMarker>();
		Assert.Same(boss.transform, marker.target);
		Assert.NotNull(boss.BossAnimationPath.animation["death"]);
		Transform collectable = boss.transform.Find("Collectable(Clone)");
		Assert.Equal(boss.transform.Find("CollectablePosition").position, collectable.position);
		Assert.Same(boss.BossMusic, GameObject.FindWithTag("Music").audio.clip);

		GameObject mainCam = GameObject.FindWithTag("MainCamera");
		Host.Run(0.6f);
		Assert.False(mainCam.activeSelf);
		Assert.True(GameData.GetIsGameStopped());
		Assert.True(boss.BossCameraObject.camera.enabled);
		Assert.True(boss.BossAnimationPath.animation.IsPlaying("taunt"));
		Assert.True(boss.ClownPath.animation.IsPlaying("dance"));
		Quaternion before = boss.transform.rotation;
		Host.Run(2.5f);
		Assert.Equal(RigidbodyConstraints.FreezeAll, boss.rigidbody.constraints);
		Assert.True(Host.RunUntil(() => !GameData.GetIsGameStopped(), 2));
		Assert.True(mainCam.activeSelf);
		Assert.False(boss.BossCameraObject.camera.enabled);
		Assert.Equal(0, Quaternion.Angle(before, boss.transform.rotation), 1);

		Host.Run(1.5f);
		Assert.True(boss.BossAnimationPath.animation.IsPlaying("attack"));
		Assert.True(Vector3.Angle(boss.transform.forward, player.transform.position - boss.transform.position) < 30);
		Assert.Empty(Host.Errors);
	}
}

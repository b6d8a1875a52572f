/*
 * Checks the in-level HUD on a started level: the player and enemy health bars, objective markers
 * that follow a spawner and clamp to the screen edge, hint progress icons, and anchored layout of
 * HUD textures and text on a 1024x768 screen. Spawner builds a tagged enemy spawner prefab and
 * returns a placed clone, and R rounds floats to one decimal so layout pixels can be compared as
 * arrays.
 */
using UnityEngine;
using Xunit;

public class HudTests : LevelTest
{
	static EnemySpawner Spawner(Vector3 at, GameObject marker = null)
	{
		GameObject prefab = Part("Tent", null, "Spawner");
		prefab.transform.position = at;
		prefab.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		var spawner = prefab.AddComponent<EnemySpawner>();
		// Spawning is switched off, so the clone serves only as a damageable target the aim can
		// pick up.
		spawner.SpawnerEnabled = false;
		spawner.SpawnerHUDMarker = marker;
		return (EnemySpawner)Object.Instantiate(spawner);
	}

	[Fact]
	public void HealthBarsFollowPlayerAndAimedSpawner()
	{
		StartLevel();
		Hit(25);
		Host.Frame();
		// The bar starts 200 wide in HudPrefab, so 25 damage leaves 150. This fits a full health
		// of 100.
		Assert.Equal(150, Hud.healthBar.pixelInset.width, 1);

		Player.SetWeaponMode("shoot");
		Transform aim = GameObject.Find("GunAimRaycast").transform;
		// The spawner is placed 4 units along the gun's aim so the aim finds it. The two frames
		// let the HUD notice it and update.
		EnemySpawner spawner = Spawner(aim.position + aim.forward * 4);
		spawner.CurHealth = 40;
		Host.Frame();
		Host.Frame();
		var enemy = Hud.EnemyHealth.GetComponent<HUDEnemyHealth>();
		Assert.Equal(40, enemy.healthBar.pixelInset.width, 1);
		Assert.True(enemy.healthGUI.gameObject.activeSelf);
		Object.Destroy(spawner.gameObject);
		// After the target is destroyed, the enemy bar is expected to hide within 2.5 seconds.
		Host.Run(2.5f);
		Assert.False(enemy.healthGUI.gameObject.activeSelf);
	}

	[Fact]
	public void MarkersClampToTheEdgesAndGoWithTarget()
	{
		StartLevel();
		new GameObject("Markers") { tag = "HUD Objective Markers" };
		GameObject markerPrefab = Part("Marker", null);
		var follow = markerPrefab.AddComponent<HUDSpawnerMarker>();
		follow.GUITexturePath = Gui(markerPrefab, -10, -10, 20, 20);
		follow.clampToScreen = true;
		follow.clampBorderSize = 0.05f;
		Texture icon = follow.Icon = new Texture2D(), left = follow.IconLeft = new Texture2D();
		EnemySpawner spawner = Spawner(new Vector3(-100, 0, 10), markerPrefab);
		Host.Run(0.04f);
		HUDSpawnerMarker marker = Object.FindObjectOfType<HUDSpawnerMarker>();
		// A target far to the left clamps the marker to the 0.05 border and swaps in the left
		// icon. Moved straight ahead, the marker sits at 0.5 with the normal icon.
		Assert.Equal(0.05f, marker.transform.position.x, 3);
		Assert.Equal(left, marker.guiTexture.texture);
		spawner.transform.position = new Vector3(0, 0, 10);
		Host.Frame();
		Assert.Equal(0.5f, marker.transform.position.x, 3);
		Assert.Equal(icon, marker.guiTexture.texture);
		Object.Destroy(spawner.gameObject);
		Host.Frame();
		Host.Frame();
		// A destroyed Unity object tests false, so this checks that the marker went away with its
		// spawner.
		Assert.False(marker);
	}

	[Fact]
	public void HintBoxesAndProgressShowHintKeys()
	{
		StartLevel();
		var textures = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		var progress = new GameObject("HintProgress");
		Gui(progress, 0, 0);
		progress.AddComponent<HintProgress>().Icons = textures;
		var boxes = new HintBox[3];
		for (int i = 0; i < 3; i++) {
			GameObject prefab = Part("HintBox", null);
			prefab.transform.position = new Vector3(100 * i, 500, 0);
			var box = prefab.AddComponent<HintBox>();
			box.TrackRefName = "HintKey";
			box.crateTextures = textures;
			box.cratePath = Part("Crate", prefab).AddComponent<Renderer>().gameObject;
			boxes[i] = (HintBox)Object.Instantiate(box);
		}
		Host.Frame();
		Assert.Equal(textures[0], progress.guiTexture.texture);
		Hit(200, boxes[0]);
		Hit(200, boxes[1]);
		Host.Frame();
		Host.Frame();
		// With two of the three boxes broken, the progress icon moves to index 2. The remaining
		// box's crate shows the same texture.
		Assert.Equal(textures[2], progress.guiTexture.texture);
		Assert.Equal(textures[2], boxes[2].cratePath.renderer.material.mainTexture);
		Assert.False(boxes[0]);
	}

	[Fact]
	public void HudElementsLayOutForTheScreen()
	{
		Host.SetScreen(1024, 768);
		GameObject btn = Part("LevelBtn", null);
		btn.AddComponent<GUITexture>().texture = new Texture2D(100, 50);
		var layout = btn.AddComponent<HUDElementTexture>();
		layout.AnchorRight = layout.AnchorTop = true;
		layout.AnchorOffsetAmount = new Vector2(30, 15);
		GameObject icon = Part("Icon", btn);
		icon.AddComponent<GUITexture>().texture = new Texture2D(40, 40);
		var icons = icon.AddComponent<LevelSelectionBtnIcons>();
		icons.AnchorLeft = icons.AnchorBottom = true;
		GameObject label = Part("Label", null);
		var text = label.AddComponent<HUDElementText>();
		text.UseRatioOverride = text.AnchorLeft = text.AnchorBottom = true;
		text.AnchorOffsetAmountType = HUDElementText.AmountType.Percent;
		text.position4_3 = new Vector2(0.1f, 0.2f);
		Object.Instantiate(btn);
		Object.Instantiate(label);

		Rect r = GameObject.Find("LevelBtn(Clone)").guiTexture.pixelInset;
		// The numbers show a 2/3 scale. The 100x50 texture becomes 66.7x33.3, and the right and
		// top offsets of 30 and 15 become 20 and 10. So x = 1024 - 66.7 - 20 = 937.3 and y = 768 -
		// 33.3 - 10 = 724.7.
		Assert.Equal(new[] { 937.3f, 724.7f, 66.7f, 33.3f }, R(r.x, r.y, r.width, r.height));
		r = GameObject.Find("Icon").guiTexture.pixelInset;
		Assert.Equal(new[] { 20f, 10f, 26.7f }, R(r.x, r.y, r.width));
		GUIText t = GameObject.Find("Label(Clone)").guiText;
		Assert.Equal(66, t.fontSize);
		// Percent offsets are fractions of the screen: 0.1 * 1024 = 102.4 and 0.2 * 768 = 153.6.
		Assert.Equal(new[] { 102.4f, 153.6f }, R(t.pixelOffset.x, t.pixelOffset.y));
	}

	static float[] R(params float[] v) { return System.Array.ConvertAll(v, f => (float)System.Math.Round(f, 1)); }
}

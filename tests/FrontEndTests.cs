using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FrontEndTests : GameTest
{
	const float Slide = 1.8f;
	string obbFolder;

	public override void Dispose()
	{
		if (obbFolder != null && Directory.Exists(obbFolder)) Directory.Delete(obbFolder, true);
		base.Dispose();
	}

	static GameObject Page(string name) { return GameObject.Find(name + "(Clone)"); }

	static void StartWithoutContent(string folder)
	{
		GooglePlayDownloader.ExpansionFilePath = folder;
		FrontEndScene.Register(false);
		Host.LoadFirstScene("Start");
		Host.Frame();
	}

	[Fact]
	public void WithoutContentTheDownloadIsFetchedPolledAndFollowedByTheSplash()
	{
		StartWithoutContent(obbFolder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N")));
		Assert.Equal("Download Burn The Lot", NativeDialogs.Instance.MessageBoxTitle);

		NativeDialogs.Instance.Answer("Download");

		Assert.True(NativeDialogs.Instance.IsProgressDialogShowing);
		Assert.True(Host.RunUntil(() => FrontEndScene.Find<Splash>() != null, 3));
		Assert.False(NativeDialogs.Instance.IsProgressDialogShowing);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
	}

	[Theory]
	[InlineData(false, "Oops!", "OK")]
	[InlineData(true, "Download Burn The Lot", "Cancel")]
	public void WithoutStorageOrOnCancelTheOnlyWayOutQuits(bool storage, string title, string answer)
	{
		StartWithoutContent(storage ? obbFolder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N")) : null);
		Assert.Equal(title, NativeDialogs.Instance.MessageBoxTitle);

		NativeDialogs.Instance.Answer(answer);

		Assert.True(Host.HasQuit);
		Assert.Null(FrontEndScene.Find<Splash>());
	}

	[Fact]
	public void TheSplashGoesFromCreditsToTitleToTheMenuWithTheIconUpFirst()
	{
		FrontEndScene.Register();
		Host.LoadFirstScene("Start");
		Assert.True(Host.RunUntil(() => FrontEndScene.Find<Splash>() != null, 3));
		Splash splash = FrontEndScene.Find<Splash>();
		Host.Frame();
		Assert.True(GameObject.FindWithTag("Game Master"));
		Assert.Equal(-1, splash.loadingIcon.transform.position.y);

		Host.Run(3.6f);
		Assert.False(splash.creditScreen.guiTexture.enabled);
		Assert.Equal("Start", Application.loadedLevelName);

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 5));
		Assert.Equal(0, splash.loadingIcon.transform.position.y);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ATapSkipsAheadButNotWhileTheFadeOutRuns()
	{
		FrontEndScene.Register();
		Host.LoadFirstScene("Start");
		Assert.True(Host.RunUntil(() => FrontEndScene.Find<Splash>() != null, 3));
		Splash splash = FrontEndScene.Find<Splash>();
		Host.Run(0.6f);

		Tap(splash.creditScreen.GetComponent<Credits>());
		Tap(splash.titleScreen.GetComponent<Title>());
		Host.Run(1.2f);
		Assert.False(splash.creditScreen.guiTexture.enabled);
		Assert.Equal("Start", Application.loadedLevelName);

		Tap(splash.titleScreen.GetComponent<Title>());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 1.2f));
	}

	[Fact]
	public void TheMenuPlaysTheIntroOnceShowsTheEquippedModelAndOpensTheRightPage()
	{
		MenuNavigator nav = FrontEndScene.BootToMenu();

		Assert.Equal(new[] { "BurnTheLot-gameIntro.mp4" }, Handheld.PlayedMovies);
		Transform model = nav.CharactorModelDisplay.transform.GetChild(0);
		Assert.Equal("Cowboy(Clone)", model.name);
		Assert.True(model.GetComponent<Animation>().IsPlaying("idle"));
		Assert.Equal("Fists(Clone)", Helpers.FindTransform(model, "WeaponPOS").GetChild(0).name);
		Assert.Equal("SixShooter(Clone)", Helpers.FindTransform(model, "WeaponPOS2").GetChild(0).name);
		Assert.False(nav.FadeOutObj.activeSelf);
		Assert.Equal(0, Page("WorldSelect").transform.position.x);

		PlayerPrefs.SetInt("LastLevelCompleted", 8);
		Application.LoadLevel("MainMenu");
		Host.Run(2);

		Assert.Single(Handheld.PlayedMovies);
		Assert.True(Page("LevelSelect"));
		Assert.Null(Page("WorldSelect"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MenuPagesSlideInAndOutAndTapsWaitForTheSlide()
	{
		MenuNavigator nav = FrontEndScene.BootToMenu();
		VoiceOver vo = FrontEndScene.Find<VoiceOver>();
		vo.PlayVO(new AudioClip());

		Tap(nav.SettingsBtn.GetComponent<SettingsBtn>());
		Assert.False(vo.audio.isPlaying);
		Host.Run(0.6f);
		GameObject settings = Page("Settings");
		Tap(settings.GetComponentInChildren<CreditsBtn>());
		Host.Run(Slide);
		Assert.Equal(0, settings.transform.position.x);
		Assert.Null(Page("WorldSelect"));
		Assert.Null(Page("Credits"));

		Tap(settings.GetComponentInChildren<CreditsBtn>());
		Host.Run(Slide);
		Tap(Page("Credits").GetComponentInChildren<CreditsBackBtn>());
		Host.Run(Slide);
		Assert.Null(Page("Credits"));
		Tap(Page("Settings").GetComponentInChildren<SettingsBackBtn>());
		Host.Run(Slide);
		Assert.True(Page("WorldSelect"));

		vo.PlayVO(new AudioClip());
		Tap(nav.CharacterSelectBtn.GetComponent<CharactorSelectStart>());
		Host.Run(Slide);
		Assert.False(vo.audio.isPlaying);
		Assert.True(Page("CharacterSelect"));
		Assert.True(nav.CharacterBackBtn.activeSelf);
		Tap(nav.CharacterBackBtn.GetComponent<CharactorSelectBack>());
		Host.Run(Slide);
		Assert.True(Page("WorldSelect"));
		Assert.Null(Page("CharacterSelect"));
		Assert.Empty(Host.Errors);
	}
}

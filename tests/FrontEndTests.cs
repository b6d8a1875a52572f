/*
 * Runs the menu front end built by FrontEndScene through Host's simulated clock, queued touches
 * and native dialogs. It covers the expansion download at start, the splash, page slides, world
 * and level selection, equipping, the settings buttons, prize popups, the hidden debug mode and
 * the loading screen. After each page change a test waits Slide seconds so later taps land once
 * the slide is over. Page finds an instantiated page by its "(Clone)" name, and Field reads
 * private fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static FrontEndScene;

public class FrontEndTests : GameTest
{
	/// <summary>
	/// Simulated seconds one page slide is given to finish.
	/// </summary>
	const float Slide = 1.8f;
	string obbFolder;

	public override void Dispose()
	{
		// Cleanup runs before the error assertion, so the temporary folder is removed even when
		// the test fails on a logged error.
		if (obbFolder != null && Directory.Exists(obbFolder)) Directory.Delete(obbFolder, true);
		base.Dispose();
		Assert.Empty(Host.Errors);
	}

	static GameObject Page(string name) { return GameObject.Find(name + "(Clone)"); }
	/// <summary>
	/// Only non-public instance fields are found; for any other name GetField returns null and
	/// GetValue throws.
	/// </summary>
	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

	void StartWithoutContent(bool storage, bool downloaded = false)
	{
		// With storage, a fresh folder under the temp path, named with a hyphen-free GUID, becomes
		// the expansion path; without it the path is null.
		GooglePlayDownloader.ExpansionFilePath = storage ? obbFolder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N")) : null;
		// Needs storage true, since the folder comes from it; an empty file with the main OBB name
		// counts as downloaded.
		if (downloaded) File.WriteAllText(Path.Combine(Directory.CreateDirectory(obbFolder).FullName, GooglePlayDownloader.MainOBBFileName), "");
		Register(false);
		Host.LoadFirstScene("Start");
		// One frame lets the start scene check for content and raise its dialog.
		Host.Frame();
	}

	[Fact]
	public void WithoutContentTheDownloadIsFetchedPolledAndFollowedByTheSplash()
	{
		StartWithoutContent(true);
		Assert.Equal("Download Burn The Lot", NativeDialogs.Instance.MessageBoxTitle);

		// Answering "Download" shows a progress dialog that stays until the splash appears.
		NativeDialogs.Instance.Answer("Download");

		Assert.True(NativeDialogs.Instance.IsProgressDialogShowing);
		Assert.True(Host.RunUntil(() => Find<Splash>() != null, 3));
		Assert.False(NativeDialogs.Instance.IsProgressDialogShowing);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
	}

	/// <summary>
	/// With no storage the game shows "Oops!", and with storage a cancelled download ends the same
	/// way: the app quits and no splash appears.
	/// </summary>
	[Theory]
	[InlineData(false, "Oops!", "OK")]
	[InlineData(true, "Download Burn The Lot", "Cancel")]
	public void WithoutStorageOrOnCancelTheOnlyWayOutQuits(bool storage, string title, string answer)
	{
		StartWithoutContent(storage);
		Assert.Equal(title, NativeDialogs.Instance.MessageBoxTitle);

		NativeDialogs.Instance.Answer(answer);

		Assert.True(Host.HasQuit);
		Assert.Null(Find<Splash>());
	}

	[Fact]
	public void ADownloadedExpansionIsLoadedWithoutAsking()
	{
		// An existing expansion file skips the message box and goes straight to the splash.
		StartWithoutContent(true, true);
		Assert.False(NativeDialogs.Instance.IsMessageBoxOpen);
		Assert.True(Host.RunUntil(() => Find<Splash>() != null, 3));
	}

	Splash StartSplash()
	{
		Register();
		Host.LoadFirstScene("Start");
		Assert.True(Host.RunUntil(() => Find<Splash>() != null, 3));
		return Find<Splash>();
	}

	[Fact]
	public void TheSplashGoesFromCreditsToTitleToTheMenuWithTheIconUpFirst()
	{
		Splash splash = StartSplash();
		Host.Frame();
		Assert.True(GameObject.FindWithTag("Game Master"));
		// The loading icon starts at y -1 and is at 0 once the menu is reached.
		Assert.Equal(-1, splash.loadingIcon.transform.position.y);

		// After 3.6 seconds the credits are hidden but the game is still in "Start".
		Host.Run(3.6f);
		Assert.False(splash.creditScreen.guiTexture.enabled);
		Assert.Equal("Start", Application.loadedLevelName);

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 5));
		Assert.Equal(0, splash.loadingIcon.transform.position.y);
	}

	[Fact]
	public void ATapSkipsAheadButNotWhileTheFadeOutRuns()
	{
		Splash splash = StartSplash();
		Host.Run(0.6f);

		// The credits tap skips ahead, and the title tap that follows during the fade-out is
		// ignored, so 1.2 seconds later the game is still in "Start". Only the later title tap
		// reaches the menu.
		Tap(splash.creditScreen.GetComponent<Credits>());
		Tap(splash.titleScreen.GetComponent<Title>());
		Host.Run(1.2f);
		Assert.False(splash.creditScreen.guiTexture.enabled);
		Assert.Equal("Start", Application.loadedLevelName);

		Tap(splash.titleScreen.GetComponent<Title>());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 1.2f));
	}

	[Fact]
	public void ACreditsTapDuringTheFadeInStillBlocksTapsUntilItsFadeOutEnds()
	{
		Splash splash = StartSplash();
		Host.Run(0.2f);

		// The credits tap 0.2 seconds in comes during the fade-in. The title tap 0.4 seconds
		// later, while FadeOutObj is active, is ignored, and the game stays in "Start" with the
		// icon down.
		Tap(splash.creditScreen.GetComponent<Credits>());
		Host.Run(0.4f);
		Tap(splash.titleScreen.GetComponent<Title>());
		Assert.True(splash.FadeOutObj.activeSelf);
		Host.Run(1.2f);
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Equal(-1, splash.loadingIcon.transform.position.y);
	}

	[Fact]
	public void TheMenuPlaysTheIntroOnceShowsTheEquippedModelAndOpensTheRightPage()
	{
		MenuNavigator nav = FrontEndScene.BootToMenu();

		// The intro plays on the first menu load; reloading with "LastLevelCompleted" 8 opens
		// LevelSelect and does not play it again.
		Assert.Equal(new[] { "BurnTheLot-gameIntro.mp4" }, Handheld.PlayedMovies);
		// The display's first child is the equipped skin model, Cowboy by default, with Fists and
		// SixShooter at its weapon points.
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
	}

	[Fact]
	public void MenuPagesSlideInAndOutAndTapsWaitForTheSlide()
	{
		MenuNavigator nav = FrontEndScene.BootToMenu();
		VoiceOver vo = Find<VoiceOver>();
		// A playing voice-over is stopped when a page is opened.
		vo.PlayVO(new AudioClip());

		Tap(nav.SettingsBtn.GetComponent<SettingsBtn>());
		Assert.False(vo.audio.isPlaying);
		Host.Run(0.6f);
		// This tap comes 0.6 seconds into the settings slide and is ignored, so only Settings is
		// shown afterwards.
		Tap(nav.CharacterSelectBtn.GetComponent<CharactorSelectStart>());
		Host.Run(Slide);
		GameObject settings = Page("Settings");
		Assert.Equal(0, settings.transform.position.x);
		Assert.Null(Page("WorldSelect") ?? Page("CharacterSelect"));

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
	}

	/// <summary>
	/// The touch starts at the centre of the handle's screen rect and moves in 40 equal steps, 1.5
	/// pixels each for dy -60, before ending at the full offset. Two seconds let the list settle.
	/// </summary>
	static void Drag(TouchGUIObject handle, float dy)
	{
		Rect r = handle.guiTexture.GetScreenRect();
		Vector2 p = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Host.QueueTouches(new Touch(0, TouchPhase.Began, p));
		for (int i = 1; i <= 40; i++) Host.QueueTouches(new Touch(0, TouchPhase.Moved, p + new Vector2(0, dy * i / 40)));
		Host.QueueTouches(new Touch(0, TouchPhase.Ended, p + new Vector2(0, dy)));
		Host.Run(2);
	}

	[Fact]
	public void TheWorldListScrollsToTheSavedWorldAndByArrowsAndDrag()
	{
		// A saved world 1 that is unlocked opens the list scrolled to it, and the list's y equals
		// the selected index.
		PlayerPrefs.SetInt("WorldSelected", 1);
		PlayerPrefs.SetInt("Planet1", 1);
		MenuNavigator nav = FrontEndScene.BootToMenu();
		PlanetSelectionList list = Find<PlanetSelectionList>();
		Assert.True(list.itemList[1].isUnlocked && !list.itemList[2].isUnlocked);

		Assert.Equal(1, list.transform.localPosition.y);
		Assert.Equal(1, nav.GetSelectedPlanet());
		Assert.True(list.itemList[1].isSelected && list.upArrow.activeSelf && list.downArrow.activeSelf);

		// Scrolling to the last planet hides the down arrow.
		Tap(list.downArrow.GetComponent<PlanetSelectionListBtn>());
		Host.Run(1.6f);
		Assert.Equal(2, list.transform.localPosition.y);
		Assert.Equal(2, nav.GetSelectedPlanet());
		Assert.False(list.downArrow.activeSelf);

		Drag(list.itemList[2].planet.GetComponent<PlanetDrag>(), -60);
		Assert.Equal(1, list.transform.localPosition.y);
		Assert.Equal(1, nav.GetSelectedPlanet());
	}

	[Fact]
	public void AnUnlockedWorldIsSavedSelectedAndOpensItsLevelsALockedOneDoesNothing()
	{
		// Only Western level 10 is complete, so world 2 stays locked; tapping its button opens
		// nothing and saves no "WorldSelected".
		PlayerPrefs.SetInt("Goal_Main_Western_level10_AllComplete", 1);
		FrontEndScene.BootToMenu();
		PlanetSelectionList list = Find<PlanetSelectionList>();
		list.ScrollTo(2);
		Host.Run(1.6f);

		Tap(list.itemList[2].playBtn.GetComponent<WorldSelectStart>());
		Host.Run(Slide);
		Assert.Null(Page("LevelSelect"));
		Assert.False(PlayerPrefs.HasKey("WorldSelected"));

		list.ScrollTo(1);
		Host.Run(1.6f);
		Tap(list.itemList[1].playBtn.GetComponent<WorldSelectStart>());
		Host.Run(Slide);
		Assert.Equal(1, PlayerPrefs.GetInt("WorldSelected"));
		Assert.Equal(1, GameData.GetCurrentSelectedWorld());
		// Child 0 of the level page is its back button, so child 1 is the world page that was
		// opened.
		Assert.Equal("World2(Clone)", Find<LevelSelectNavigator>().transform.GetChild(1).name);
	}

	static LevelSelectionBtn[] OpenLevels()
	{
		FrontEndScene.BootToMenu();
		Tap(Find<WorldSelectStart>());
		Host.Run(Slide);
		// Reads the three level buttons on the World1 page.
		return Page("World1").GetComponentsInChildren<LevelSelectionBtn>();
	}

	[Fact]
	public void LevelButtonsShowTheirStateAndAnActiveOneSetsUpTheLevelAndItsBriefing()
	{
		PlayerPrefs.SetInt("Goal_Main_Western_level1_AllComplete", 1);
		PlayerPrefs.SetInt("Goal_Main_Western_level2_Goal2", 1);
		var main = new Texture2D(1, 1);
		Host.Resource("Textures/ObjectiveScreens/main-screen/Western/2", main);
		LevelSelectionBtn[] levels = OpenLevels();

		// Level 1 is fully complete, so it shows "active". Level 2 is unlocked by level 1 and
		// shows "new". Level 3 needs level 2's main goal, of which only Goal2 is set, so it is
		// "locked".
		Assert.Equal(new[] { "active", "new", "locked" }, Array.ConvertAll(levels, l => l.guiTexture.texture.name));
		Assert.True(levels[0].Diamond.activeSelf && levels[0].TopStar.activeSelf && levels[0].LeftStar.activeSelf);
		Assert.True(levels[1].RightStar.activeSelf && !levels[1].TopStar.activeSelf && !levels[1].LeftStar.activeSelf);
		// One fully completed level counts as one collected prize.
		Assert.Equal(1, levels[0].PrizePath.GetComponent<Prize>().amountCollected);

		Tap(levels[2]);
		Host.Run(Slide);
		Assert.Null(Page("StartLevel"));

		// Tapping the hot spot opens level index 1 as the button would, and the locked level 3
		// opened nothing.
		Tap(levels[1].GetComponentsInChildren<LevelSelectionBtnHotSpot>()[0]);
		Host.Run(Slide);
		GameMaster master = Find<GameMaster>();
		Assert.Equal(1, GameData.GetCurrentSelectedLevel());
		Assert.Equal(main, master.GetCurrentMainScreen());
		Assert.Equal("Audio/VOs/Western/VO 2", master.GetVOPath());
		Assert.Equal(new[] { "Goal_Main_Western_level2" }, Field(master, "MainGoal"));
		Assert.True(Page("StartLevel"));

		Tap(Page("StartLevel").GetComponentInChildren<StartLevelBackBtn>());
		Host.Run(Slide);
		Tap(Page("LevelSelect").GetComponentInChildren<LevelSelectBackBtn>());
		Host.Run(Slide);
		Assert.True(Page("WorldSelect"));
	}

	[Fact]
	public void TheBriefingShowsTheObjectivePlaysTheVoiceOverShowsTheStarsAndGoesToLoading()
	{
		// Only Goal1 is set, so only the left star shows on the briefing.
		PlayerPrefs.SetInt("Goal_Main_Western_level1_Goal1", 1);
		var main = new Texture2D(1, 1);
		var clip = new AudioClip();
		Host.Resource("Textures/ObjectiveScreens/main-screen/Western/1", main);
		Host.Resource("Audio/VOs/Western/VO 1", clip);
		Tap(OpenLevels()[0]);
		Host.Run(Slide);

		GameObject page = Page("StartLevel");
		VoiceOver vo = Find<VoiceOver>();
		Assert.Equal(main, page.GetComponent<StartLevelScreen>().MainObjectivesTexture.texture);
		Assert.True(vo.audio.clip == clip && vo.audio.isPlaying);
		StartLevelLetsGoBtn go = page.GetComponentInChildren<StartLevelLetsGoBtn>();
		Assert.True(go.LeftStar.activeSelf && !go.TopStar.activeSelf && !go.RightStar.activeSelf);

		Assert.Empty(Host.Errors);
		Tap(go);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "LoadingScreen", 1));
		// The loading screen goes on into the level, which this menu scene does not hold (LevelFlowTests runs it).
		Host.Errors.Clear();
	}

	[Fact]
	public void OwnedItemsAreEquippedByTheirButtonAndTheListScrolls()
	{
		// Axe is owned but not equipped. Cowboy and Fists are the selected defaults, and Miner is
		// for sale at 500.
		PlayerPrefs.SetInt("Axe", 1);
		MenuNavigator nav = FrontEndScene.BootToMenu();
		Tap(nav.CharacterSelectBtn.GetComponent<CharactorSelectStart>());
		Host.Run(Slide);
		ItemSelectionList skins = Find<ItemSelectionList>(), melee = Page("CharacterSelect").GetComponentsInChildren<ItemSelectionList>()[1];
		Func<ItemSelectionList, int, string> look = (l, i) => l.itemList[i].equipBtn.guiTexture.texture.name;
		Assert.Equal("selected purchase selected equip", look(skins, 0) + " " + look(skins, 1) + " " + look(melee, 0) + " " + look(melee, 1));
		Assert.Equal("500", skins.itemList[1].equipBtn.GetComponentInChildren<GUIText>().text);

		Tap(melee.downArrow.GetComponent<ItemSelectionListBtn>());
		Host.Run(1);
		Tap(melee.itemList[1].equipBtn);
		Host.Run(1);

		Assert.Equal("Axe", PlayerPrefs.GetString("EquippedMelee"));
		Assert.Equal("equip selected", look(melee, 0) + " " + look(melee, 1));
		Transform hand = Helpers.FindTransform(nav.CharactorModelDisplay.transform, "WeaponPOS");
		// The hand has one child, the Axe, so the Fists model was replaced rather than kept.
		Assert.Equal("Axe(Clone)", hand.GetChild(hand.childCount - 1).name);
		Assert.Equal(1, hand.childCount);
		Assert.Equal(Resources.Load("Prefabs/Weapons/Melee/Axe"), Field(Find<GameMaster>(), "CurrentPlayerMelee"));

		// The down arrow left the melee list at y 1, and the drag of -60 takes it back to 0.
		Assert.Equal(1, melee.transform.position.y);
		Drag(melee.itemList[1], -60);
		Assert.Equal(0, melee.transform.position.y);
	}

	static GameObject OpenSettings()
	{
		Tap(FrontEndScene.BootToMenu().SettingsBtn.GetComponent<SettingsBtn>());
		Host.Run(Slide);
		return Page("Settings");
	}

	[Fact]
	public void TheAudioButtonSwitchesTheSoundAndTheGameMasterAppliesIt()
	{
		AudioBtn audio = OpenSettings().GetComponentInChildren<AudioBtn>();
		Assert.Equal("on", audio.guiTexture.texture.name);

		Tap(audio);
		Host.Run(1.1f);
		Assert.Equal("off", audio.guiTexture.texture.name);
		// Off pauses the listener, sets volume 0 and saves "GameAudio" as 0.
		Assert.True(AudioListener.pause && AudioListener.volume == 0 && PlayerPrefs.GetInt("GameAudio") == 0);

		Tap(audio);
		Host.Run(1.1f);
		Assert.True(!AudioListener.pause && AudioListener.volume == 1 && audio.guiTexture.texture.name == "on");
		// With "GameAudio" set to 2, a tap leaves the saved value unchanged.
		PlayerPrefs.SetInt("GameAudio", 2);
		Tap(audio);
		Assert.Equal(2, PlayerPrefs.GetInt("GameAudio"));
	}

	[Fact]
	public void ResetAsksFirstAndOnOkDeletesAllProgressAndRestarts()
	{
		PlayerPrefs.SetInt("PlayerCoins", 700);
		ResetBtn reset = OpenSettings().GetComponentInChildren<ResetBtn>();
		Tap(reset);
		Assert.Equal("Reset Game?", NativeDialogs.Instance.MessageBoxTitle);
		// Cancel keeps the coins; OK deletes all keys and restarts, leaving one "Game Master" and
		// one "Music" object.
		NativeDialogs.Instance.Answer("Cancel");
		Host.Frame();
		Assert.Equal(700, PlayerPrefs.GetInt("PlayerCoins"));

		Tap(reset);
		NativeDialogs.Instance.Answer("OK");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Start", 1));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("PlayerCoins"));
		Assert.Equal(0, GameData.GetCurrentPlayerOverallCoins());
		Assert.Single(GameObject.FindGameObjectsWithTag("Game Master"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
	}

	[Theory]
	[InlineData(typeof(WebsiteBtn), "game-homepage")]
	[InlineData(typeof(TwitterBtn), "twitter.com/BurnTheLot")]
	[InlineData(typeof(FacebookBtn), "facebook.com/BurnTheLot")]
	[InlineData(typeof(ReviewBtn), "details?id=")]
	public void LinksAskFirstAndOpenOnlyWhenTheInternetIsReachable(Type type, string url)
	{
		var button = (TouchGUIObject)OpenSettings().GetComponentInChildren(type);
		for (int i = 0; i < 3; i++) {
			// Pass 0 is reachable and cancelled, pass 1 is unreachable, and pass 2 is reachable
			// and confirmed, so exactly one URL is opened.
			Host.SetInternetReachability(i != 1 ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			Tap(button);
			NativeDialogs.Instance.Answer(i == 0 ? "Cancel" : "OK");
		}
		Assert.Single(Host.OpenedURLs);
		Assert.Contains(url, Host.OpenedURLs[0]);
	}

	[Fact]
	public void VideosReplayTheIntroPlayTheTrailerOnTheThirdTapAndOnlyUnlockedOnes()
	{
		GameObject settings = OpenSettings();
		PlayerPrefs.SetInt("Goal_Main_Western_level5", 1);
		// Clearing the boot intro leaves only what the taps below play: the intro again, then the
		// trailer on the third hidden tap.
		Handheld.PlayedMovies.Clear();
		Tap(settings.GetComponentInChildren<ReplayIntroBtn>());
		for (int i = 0; i < 3; i++) {
			Assert.DoesNotContain("BurnTheLot-Trailer.mp4", Handheld.PlayedMovies);
			Tap(settings.GetComponentInChildren<HiddenVideoBtn>());
		}
		Tap(settings.GetComponentInChildren<ShowVideoPage>());
		Host.Run(Slide);
		VideoButton[] videos = Page("VideoPage").GetComponentsInChildren<VideoButton>();
		// Only video 0 is unlocked by Western level 5, so tapping the locked second video plays
		// nothing.
		Assert.Equal("play lock", videos[0].guiTexture.texture.name + " " + videos[1].guiTexture.texture.name);
		Tap(videos[0]);
		Tap(videos[1]);
		Assert.Equal(new[] { "BurnTheLot-gameIntro.mp4", "BurnTheLot-Trailer.mp4", "video0.mp4" }, Handheld.PlayedMovies);
	}

	[Fact]
	public void TenFullLevelsOfAWorldUnlockItsCostumeOnceWithThePrizePopup()
	{
		// Levels 4 to 10 plus level 1 are complete, 8 of 10: the achievement is raised by 8 and no
		// popup shows.
		for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("Goal_Main_Miner_level" + i + "_AllComplete", i > 3 ? 1 : 0);
		PlayerPrefs.SetInt("Goal_Main_Miner_level1_AllComplete", 1);
		MenuNavigator nav = FrontEndScene.BootToMenu();
		Assert.Null(Page("PrizePopup") ?? Page("Wood47Popup"));
		Assert.Contains(new KeyValuePair<string, int>("YOUR_ANDROID_ACHIEVEMENT_ID_8", 8), PlayGameServices.IncrementedAchievements);

		// Completing levels 2 and 3 makes all ten. Miner is unlocked with the popup and the
		// achievement is raised by 2 more.
		PlayerPrefs.SetInt("Goal_Main_Miner_level2_AllComplete", 1);
		PlayerPrefs.SetInt("Goal_Main_Miner_level3_AllComplete", 1);
		PlayerPrefs.SetInt("YOUR_ANDROID_ACHIEVEMENT_ID_8_completed", 1);
		Application.LoadLevel("MainMenu");
		Host.Run(2);
		GameObject popup = Page("PrizePopup");
		Assert.Equal(1, PlayerPrefs.GetInt("Miner"));
		Assert.Equal("1", popup.GetComponent<PrizePopup>().iconPath.texture.name);
		Assert.Contains(new KeyValuePair<string, int>("YOUR_ANDROID_ACHIEVEMENT_ID_8", 2), PlayGameServices.IncrementedAchievements);

		Tap(popup.GetComponentInChildren<ClosePrizeUnlocked>());
		Host.Run(1);
		Assert.Null(Page("PrizePopup"));
		Assert.False(Find<MenuNavigator>().FadeOutObj.activeSelf);
		// After the popup is closed, a menu reload does not show it again.
		Application.LoadLevel("MainMenu");
		Host.Run(2);
		Assert.Null(Page("PrizePopup"));
	}

	[Fact]
	public void TheWood47PopupShowsOnceASecondAfterStartWithEnoughCoins()
	{
		PlayerPrefs.SetInt("PlayerCoins", 3000);
		Register();
		Host.LoadFirstScene("Start");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		// The popup is absent at 0.9 seconds and present at 1.1, with "Wood47PopupShown" saved.
		Host.Run(0.9f);
		Assert.Null(Page("Wood47Popup"));
		Host.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("Wood47PopupShown"));

		Tap(Page("Wood47Popup").GetComponentInChildren<CloseWood47Popup>());
		Host.Frame();
		Assert.Null(Page("Wood47Popup"));
		Application.LoadLevel("MainMenu");
		Host.Run(2);
		Assert.Null(Page("Wood47Popup"));
	}

	[Fact]
	public void EveryTenthDebugTapTogglesGodModeStatsAndTheLevelLocks()
	{
		HiddenDebugBtn debug = OpenSettings().GetComponentInChildren<HiddenDebugBtn>();
		foreach (string answer in new[] { "Enable", "Disable" }) {
			// Nine taps open nothing and the tenth asks. Enable, then Disable, switch god mode,
			// the Stats object and every level goal of every planet to 1 or 0.
			for (int i = 0; i < 9; i++) Tap(debug);
			Assert.False(NativeDialogs.Instance.IsMessageBoxOpen);
			Tap(debug);
			Assert.Equal(answer + " Debug Mode", NativeDialogs.Instance.MessageBoxTitle);
			NativeDialogs.Instance.Answer(answer);
			Host.Frame();
			bool on = answer == "Enable";
			Assert.Equal(on, GameData.GetGodMode());
			Assert.Equal(on, (bool)GameObject.FindWithTag("Stats"));
			foreach (Planet p in GameData.Planets)
				for (int l = 1; l <= 10; l++) Assert.Equal(on ? 1 : 0, PlayerPrefs.GetInt("Goal_Main_" + p.WorldName + "_level" + l));
		}
	}

	[Fact]
	public void TheLoadingScreenPicksABackgroundTweensTheIconAndAnimatesItsTextures()
	{
		var backgrounds = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		for (int i = 0; i < 2; i++) Host.Resource("Textures/LoadingScreens/bg" + i, backgrounds[i]);
		var screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		screen.textureNameArray = new[] { "bg0", "bg1" };
		screen.bgObject = Button<GUITexture>(null, "Bg", 0.5f, 0.5f).gameObject;
		screen.loadingIcon = Button<GUITexture>(null, "Icon", 0.5f, 0.5f).gameObject;
		var sprite = Host.Prefab("Sprite").AddComponent<GUIAnimatedSprite>();
		// The 400-by-400 sprite sheet is cut into 2-by-2 cells; the instantiated copy is the one
		// whose crop moves.
		sprite.texture = new Texture2D(400, 400);
		sprite.XNum = sprite.YNum = 2;
		sprite = UnityEngine.Object.Instantiate(sprite);
		var rotate = Button<RotateTexture>(null, "Spinner", 0.25f, 0.25f);
		rotate.texture = new Texture2D(40, 40);

		Host.Frame();
		// The background is one of the two registered textures, and the icon rises from y -1 to 0
		// within 1.6 seconds.
		Assert.Contains(screen.bgObject.guiTexture.texture, backgrounds);
		Assert.Equal(-1, screen.loadingIcon.transform.position.y);
		Assert.False(rotate.guiTexture.enabled);
		Assert.Equal(new Rect(300, 580, 40, 40), (Rect)Field(rotate, "rect"));
		Host.Run(1.6f);
		Assert.Equal(0, screen.loadingIcon.transform.position.y);
		Assert.Equal(81, rotate.angle);
		Rect crop = (Rect)Field(sprite, "textureCrop");
		Assert.True(crop.x > 0 || crop.y > 0);
	}

	[Fact]
	public void WithoutAMenuTheSettingsBackButtonQuits()
	{
		// A live back button with no menu navigator in the scene quits the app.
		SettingsBackBtn back = Button<SettingsBackBtn>(null, "Back", 0.5f, 0.5f);
		Host.Frame();
		Tap(back);
		Assert.True(Host.HasQuit);
	}
}

/*
 * Drives the game as a player would, with one test for each job it does. Waits, key presses,
 * clicks and drags advance Engine frames. The asserts then read what the last frame drew, the
 * objects in the scene, PlayerPrefs, and the printed "Request ..." lines that Run and Click
 * return. Tests start on the title unless they pass pastSplash: false, and prefs given to TestGame
 * seed saved values such as levelsCompleted. The last two tests build a small scene by hand with
 * Engine.Build and step the frames themselves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, driven as the start drives it.</summary>
public class JobTests
{
	[Fact]
	public void SplashStartsTheSdkAndLoadsTheGameAfterThreeSeconds()
	{
		using TestGame tGame = new TestGame(pastSplash: false);
		// At 2.9 s the game is still inside the three-second splash: the SDK start and the banner
		// hide are requested, and the title is not up yet. The next 0.2 s crosses 3 s.
		tGame.Run("wait 2.9");
		// Stripping "\r" lets the two lines match under either newline convention.
		Assert.Contains("Request InitExternalSDK\nRequest Hide_Banner_Ads", tGame.Output.Replace("\r", ""));
		Assert.Equal(eEXTERNAL_BackGround_FullAds.Deactivate, ExternalInterfaceHandler.Instance.ExternalBackGroundAds);
		Assert.False(TestGame.Shown("MainMenu"));
		tGame.Run("wait 0.2");
		Assert.True(TestGame.Shown("MainMenu"));
		Assert.Equal(eEXTERNAL_BackGround_FullAds.Activate, ExternalInterfaceHandler.Instance.ExternalBackGroundAds);
	}

	[Fact]
	public void QualityIsSetOnStartAndInstanceKeepsAManagerAwake()
	{
		using TestGame tGame = new TestGame(pastSplash: false);
		// After 0.1 s the start-up settings hold: 60 fps, 5 pixel lights, full-size textures,
		// forced anisotropic filtering and 4x antialiasing.
		tGame.Run("wait 0.1");
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(5, QualitySettings.pixelLightCount);
		Assert.Equal(0, QualitySettings.masterTextureLimit);
		Assert.Equal(AnisotropicFiltering.ForceEnable, QualitySettings.anisotropicFiltering);
		Assert.Equal(4, QualitySettings.antiAliasing);
		tGame.Run("wait 3.5");
		QualityManager tManager = QualityManager.Instance;
		Assert.Equal("QualityManager", tManager.name);
		// Loading scene 1 destroys every root object not kept across loads, so finding the same
		// QualityManager afterwards shows that it was kept.
		Engine.LoadScene(1);
		Assert.True(TestGame.Shown("QualityManager"));
		Assert.Same(tManager, QualityManager.Instance);
	}

	[Fact]
	public void ScreensShowTheTitleFirstAndOneScreenAtATime()
	{
		using TestGame tGame = new TestGame();
		// A first run stores these defaults before the title shows.
		Assert.Equal("false", PlayerPrefs.GetString("PurchaseStatus"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Assert.True(TestGame.Shown("MainMenu"));
		Assert.False(TestGame.Shown("LevelMenu") || TestGame.Shown("PlayArea"));
		SceneHandler tScenes = TestGame.Get<SceneHandler>();
		// Scenes 1 and 3 both show the level menu and scene 2 shows the play area, one screen at a
		// time; with nothing saved, entering the level menu sets levelsCompleted to 1.
		tScenes.LoadScene(1);
		Assert.True(TestGame.Shown("LevelMenu"));
		Assert.False(TestGame.Shown("MainMenu") || TestGame.Shown("PlayArea"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelsCompleted"));
		tScenes.LoadScene(3);
		Assert.True(TestGame.Shown("LevelMenu"));
		tScenes.LoadScene(2);
		Assert.True(TestGame.Shown("PlayArea") && TestGame.Shown("GUIText"));
		Assert.False(TestGame.Shown("LevelMenu"));
	}

	[Fact]
	public void TitleMenuPlaysHelpsAndQuits()
	{
		using TestGame tGame = new TestGame();
		AudioSource tMusic = GameObject.Find("BGSound").GetComponent<AudioSource>();
		Assert.Equal("_MenuBGSound", tMusic.clip.name);
		Assert.True(tMusic.isPlaying);

		// Help first shows a tangled picture and, after about 2 s, an untangled one.
		tGame.Click("_helpBtnStyle");
		Assert.Equal("_HelpPage", TestGame.Texture("MainMenu"));
		Assert.True(TestGame.Drawn("_Tangled"));
		tGame.Run("wait 2.1");
		Assert.True(TestGame.Drawn("_UnTangled"));
		// The menu button and Escape each leave help for the main page.
		tGame.Click("_menuStyle");
		Assert.Equal("_MainMenuPage", TestGame.Texture("MainMenu"));
		tGame.Click("_helpBtnStyle");
		tGame.Run("key Escape");
		Assert.True(TestGame.Drawn("_playBtnStyle"));

		tGame.Click("_playBtnStyle");
		// Leaving the title lowers quality from the start-up 5 pixel lights and forced filtering
		// to 3 lights and plain enabled filtering.
		Assert.Equal(3, QualitySettings.pixelLightCount);
		Assert.Equal(AnisotropicFiltering.Enable, QualitySettings.anisotropicFiltering);
		Assert.True(TestGame.Shown("LevelMenu"));
		// The first Escape, from the level menu, does not quit; the next one requests
		// ApplicationQuit and sets HasQuit.
		tGame.Run("key Escape", "wait 0.1");
		Assert.False(tGame.Host.HasQuit);
		Assert.Contains("Request ApplicationQuit", tGame.Run("key Escape"));
		Assert.True(tGame.Host.HasQuit);
	}

	[Fact]
	public void HighScoreAddsTheCompletedLevelsScores()
	{
		using TestGame tGame = new TestGame(prefs: new[] { "levelsCompleted=4", "ScoreofLevel1=10", "ScoreofLevel2=20", "ScoreofLevel3=30", "ScoreofLevel4=99", "HighScore=50" });
		// levelsCompleted=4 counts levels 1 to 3 as done, so the high score becomes 10 + 20 + 30 =
		// 60: level 4's 99 is left out and the stored 50 is replaced.
		Assert.Contains("Request Show_Score", tGame.Click("_highScoreBtnStyle"));
		Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesTheTitle()
	{
		using TestGame tGame = new TestGame(eEXTERNAL_Build_Type.Custom);
		// The Custom build draws neither the high-score button nor the settings button.
		Assert.False(TestGame.Drawn("_highScoreBtnStyle") || TestGame.Drawn("_SettingsBtnStyle"));
		// Soundinfo 1 means muted: both sources mute and the button takes its down background; a
		// second click reverses all three.
		tGame.Click("_soundBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Soundinfo"));
		Assert.True(GameObject.Find("ClickSound").GetComponent<AudioSource>().mute && GameObject.Find("BGSound").GetComponent<AudioSource>().mute);
		Assert.Equal("_soundBtnDown", TestGame.Background("_soundBtn"));
		tGame.Click("_soundBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("Soundinfo"));
		Assert.False(GameObject.Find("BGSound").GetComponent<AudioSource>().mute);
		Assert.Equal("_soundBtnUp", TestGame.Background("_soundBtn"));
	}

	[Fact]
	public void SettingsPopUpTogglesMicAndSoundAndCloses()
	{
		using TestGame tGame = new TestGame();
		// With the mic off the pop-up offers OptOutOn; each click sends the new MicStatus and
		// swaps which button is shown.
		ExternalInterfaceHandler.Instance.IsMicOn = false;
		tGame.Click("_SettingsBtnStyle");
		tGame.Run("wait 0.1");
		Assert.True(TestGame.Shown("OptOutOn") && !TestGame.Shown("OptOutOff"));
		Assert.Contains("Request MicStatus 1", tGame.Click(TestGame.OnScreen("OptOutOn")));
		Assert.True(TestGame.Shown("OptOutOff") && !TestGame.Shown("OptOutOn"));
		Assert.Contains("Request MicStatus 0", tGame.Click(TestGame.OnScreen("OptOutOff")));
		Assert.True(TestGame.Shown("OptOutOn"));

		// The pop-up's sound buttons store Soundinfo and mute the music just as the title's sound
		// button does.
		tGame.Click(TestGame.OnScreen("SoundOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("Soundinfo"));
		Assert.True(GameObject.Find("BGSound").GetComponent<AudioSource>().mute);
		Assert.True(TestGame.Shown("SoundOff") && !TestGame.Shown("SoundOn"));
		tGame.Click(TestGame.OnScreen("SoundOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("Soundinfo"));
		Assert.False(GameObject.Find("BGSound").GetComponent<AudioSource>().mute);

		// The privacy button goes through Application.OpenURL, whose stub prints the address it is
		// given.
		Assert.Contains("OpenURL http://melvinor.com/privacy-policy/", tGame.Click(TestGame.OnScreen("PrivacyPolicy")));
		// Cancel destroys the pop-up clone; the menu button and Escape below do the same.
		tGame.Click(TestGame.OnScreen("Cancel"));
		Assert.False(TestGame.Shown("OptOutPOpUp(Clone)"));

		tGame.Click("_menuStyle");
		tGame.Click("_SettingsBtnStyle");
		// The 0.1 s wait lets the pop-up clone appear before it is checked.
		tGame.Run("wait 0.1");
		Assert.True(TestGame.Shown("OptOutPOpUp(Clone)"));
		tGame.Click("_menuStyle");
		Assert.False(TestGame.Shown("OptOutPOpUp(Clone)"));
		Assert.True(TestGame.Drawn("_playBtnStyle"));
		tGame.Click("_SettingsBtnStyle");
		tGame.Run("wait 0.1", "key Escape");
		Assert.False(TestGame.Shown("OptOutPOpUp(Clone)"));
	}

	[Fact]
	public void LevelSelectLocksScrollsAndOpensLevels()
	{
		using TestGame tGame = new TestGame(prefs: new[] { "levelsCompleted=2", "StarsOnLevel1=3", "StarsOnLevel2=1" });
		// The title and the level menu each ask for the bottom banner as the game scene loads.
		Assert.Equal(2, tGame.Output.Split("Request Show_Banner_Bottom_Ads").Length - 1);
		tGame.Click("_playBtnStyle");
		tGame.Run("wait 0.1");
		// With levelsCompleted=2, level 2 is open and level 3 is locked; the stars 3 + 1 give 4
		// star images.
		Assert.True(TestGame.Drawn("_sUnlock", "2") && TestGame.Drawn("_sLock", "3"));
		Assert.Equal(4, Engine.LastFrame.Count(d => d.Name == "_tStar"));
		// The first row's height is the reference: after one page down, level 21 sits where level
		// 1 was, within 30 pixels, so a page holds 20 levels.
		float tFirstRow = TestGame.At("_sUnlock", "1").y;

		// A locked level ignores the click.
		tGame.Click("_sLock", "3");
		Assert.True(TestGame.Shown("LevelMenu"));

		tGame.Click("_sDown");
		tGame.Run("wait 1");
		Assert.False(TestGame.Drawn("_sUnlock", "1"));
		Assert.InRange(TestGame.At("_sLock", "21").y, tFirstRow - 30, tFirstRow + 30);
		tGame.Click("_sUp");
		tGame.Run("wait 1");
		Assert.InRange(TestGame.At("_sUnlock", "1").y, tFirstRow - 30, tFirstRow + 30);
		// Screen y grows upward, so 600 to 400 drags down by 200 pixels and scrolls one page on; a
		// 20-pixel drag back up returns to the first page.
		tGame.Drag(new Vector2(450, 600), new Vector2(450, 400));
		tGame.Run("wait 1");
		Assert.InRange(TestGame.At("_sLock", "21").y, tFirstRow - 30, tFirstRow + 30);
		tGame.Drag(new Vector2(450, 400), new Vector2(450, 420));
		tGame.Run("wait 1");
		Assert.InRange(TestGame.At("_sUnlock", "1").y, tFirstRow - 30, tFirstRow + 30);
		// Three more pages down reach the page with level 70, where the down button at the lower
		// right (x > 900, y > 500 in GUI pixels) is drawn disabled.
		tGame.Click("_sDown");
		tGame.Click("_sDown");
		tGame.Click("_sDown");
		tGame.Run("wait 1.5");
		Assert.True(TestGame.Drawn("_sLock", "70"));
		Assert.Equal("_sDisableDown", Engine.LastFrame.First(d => d.Rect.x > 900 && d.Rect.y > 500).Name);

		tGame.Click("_menuStyle");
		Assert.True(TestGame.Shown("MainMenu"));
		tGame.Click("_playBtnStyle");
		// Escape from the level menu also returns to the title.
		tGame.Run("key Escape");
		Assert.True(TestGame.Shown("MainMenu"));

		tGame.Click("_playBtnStyle");
		// Level 2's button is clicked after three pages up, and the play area then loads level 2.
		tGame.Click("_sUp");
		tGame.Click("_sUp");
		tGame.Click("_sUp");
		tGame.Run("wait 1.5");
		tGame.Click("_sUnlock", "2");
		Assert.True(TestGame.Shown("PlayArea"));
		Assert.Equal(2, TestGame.Get<Create>()._loadLevel);
	}

	[Fact]
	public void PlayingALevelMovesPiecesAndCountsMoves()
	{
		using TestGame tGame = new TestGame();
		tGame.Click("_playBtnStyle");
		tGame.Click("_sUnlock", "1");
		tGame.Run("look");
		// Level 1 starts with 4 pieces and 5 lines active.
		Assert.Equal(4, Engine.Objects.Count(o => o.activeInHierarchy && o.name.StartsWith("Piece")));
		Assert.Equal(5, Engine.Objects.Count(o => o.activeInHierarchy && o.name.StartsWith("Line")));
		// By 1.1 s Piece0 has moved, the bar reads level 01, 12 moves and 40.0 seconds, and the
		// how-to-play card is up.
		Vector2 tCentre = TestGame.OnScreen("Piece0");
		tGame.Run("wait 1.1");
		Assert.NotEqual(tCentre, TestGame.OnScreen("Piece0"));
		Assert.Equal("01", TestGame.Text("Level"));
		Assert.Equal("12", TestGame.Text("Moves"));
		Assert.Equal("40.0", TestGame.Text("Time"));
		Assert.True(TestGame.Drawn("_howToPlayBG"));
		tGame.CloseHowToPlay();
		tGame.Run("wait 0.1");
		Assert.False(TestGame.Drawn("_howToPlayBG"));

		// Dragging Piece1 to world point (-3, 2) puts it there and costs one move, so 12 becomes
		// 11; a second later the clock reads under 39.5.
		Vector2 tTo = TestGame.OnScreen(new Vector3(-3, 2, 0));
		tGame.Drag(TestGame.OnScreen("Piece1"), tTo);
		Assert.Equal(tTo.x, TestGame.OnScreen("Piece1").x, 0);
		Assert.Equal("11", TestGame.Text("Moves"));
		tGame.Run("wait 1");
		// The invariant culture is used because the label writes a decimal point.
		Assert.True(float.Parse(TestGame.Text("Time"), System.Globalization.CultureInfo.InvariantCulture) < 39.5f);
	}

	[Fact]
	public void SlotAndFixedLevelsShowTheirPopUpsAndKeepTheirRules()
	{
		using TestGame tGame = new TestGame(prefs: "levelsCompleted=21");
		// Level 11 uses slots: retry replays the intro with the slots card, and dropping Piece1 on
		// Slot2 swaps it with the piece already there.
		tGame.OpenLevel(11);
		tGame.CloseHowToPlay();
		tGame.Click("_retrystyle");
		tGame.Run("wait 1.1");
		Assert.True(TestGame.Drawn("_howToPlaySlots"));
		tGame.CloseHowToPlay();
		Vector3 tSlot2 = GameObject.Find("Slot2").transform.position;
		GameObject tOther = Engine.Objects.First(o => o.name.StartsWith("Piece") && o.transform.position.x == tSlot2.x && o.transform.position.y == tSlot2.y);
		Vector3 tOld = GameObject.Find("Piece1").transform.position;
		// The drop point is half a unit off Slot2's position in x and y and still lands on the
		// slot.
		tGame.Drag(TestGame.OnScreen("Piece1"), TestGame.OnScreen(tSlot2 + new Vector3(0.5f, 0.5f, 0)));
		Assert.Equal(tSlot2, GameObject.Find("Piece1").transform.position);
		Assert.Equal(tOld, tOther.transform.position);

		// Level 21 has a fixed piece: it keeps its place when dragged, and the move count stays at
		// 24.
		tGame.OpenLevel(21);
		tGame.CloseHowToPlay();
		tGame.Click("_retrystyle");
		tGame.Run("wait 1.1");
		Assert.True(TestGame.Drawn("_howToPlayFix"));
		tGame.CloseHowToPlay();
		Assert.Equal("_FixedMaterial", TestGame.Texture("Piece0"));
		Vector3 tFixed = GameObject.Find("Piece0").transform.position;
		tGame.Drag(TestGame.OnScreen("Piece0"), TestGame.OnScreen(new Vector3(0, 0, 0)));
		Assert.Equal(tFixed, GameObject.Find("Piece0").transform.position);
		Assert.Equal("24", TestGame.Text("Moves"));
	}

	[Fact]
	public void CompletingALevelScoresStoresAndShowsThePopUp()
	{
		using TestGame tGame = new TestGame();
		tGame.Click("_playBtnStyle");
		tGame.Click("_sUnlock", "1");
		tGame.Run("wait 1.1");
		tGame.CloseHowToPlay();
		tGame.Solve();
		Assert.True(GameObject.Find("CompletedSound").GetComponent<AudioSource>().isPlaying);
		// Score = 10 + 3 per move shown + 5 per whole second shown. For example, 10 moves and 38.6
		// s give 10 + 30 + 190 = 230, displayed as 0230.
		int tMoves = int.Parse(TestGame.Text("Moves"));
		int tSeconds = (int)float.Parse(TestGame.Text("Time"), System.Globalization.CultureInfo.InvariantCulture);
		int tScore = 10 + tMoves * 3 + tSeconds * 5;
		Assert.Equal(tScore.ToString("D4"), TestGame.Text("Score"));
		Assert.Equal(tScore, PlayerPrefs.GetInt("ScoreofLevel1"));
		// Level 1 earns 3 stars here, and levelsCompleted goes to 2.
		Assert.Equal(3, PlayerPrefs.GetInt("StarsOnLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelsCompleted"));

		// The completed card appears, then the stars one by one: 1 after 0.3 s and all 3 after 1.1
		// s. Only then do the score send, the full-screen ad and the rating request follow, in
		// that order.
		tGame.Run("wait 0.1");
		Assert.True(TestGame.Drawn("_LevelCompleted"));
		string tPrinted = tGame.Run("wait 0.2");
		Assert.Equal(1, Engine.LastFrame.Count(d => d.Name == "_star"));
		Assert.DoesNotContain("Send_Score", tPrinted);
		tPrinted = tGame.Run("wait 0.8");
		Assert.Equal(3, Engine.LastFrame.Count(d => d.Name == "_star"));
		Assert.Contains("Request Send_Score " + tScore + "\nRequest Show_FullScreen_Ads 3\nRequest RateApplication", tPrinted.Replace("\r", ""));

		// Next level loads level 02 and removes the card.
		tGame.Click("_nextlevelstyle");
		tGame.Run("wait 1.1");
		Assert.Equal("02", TestGame.Text("Level"));
		Assert.False(TestGame.Drawn("_LevelCompleted"));
	}

	[Fact]
	public void PlayBarRetriesAndMutesTheLevel()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		tGame.CloseHowToPlay();
		tGame.Drag(TestGame.OnScreen("Piece1"), TestGame.OnScreen(new Vector3(-3, 2, 0)));
		Assert.Equal("11", TestGame.Text("Moves"));
		// Retry restores the move count to 12.
		tGame.Click("_retrystyle");
		tGame.Run("wait 1.1");
		Assert.Equal("12", TestGame.Text("Moves"));

		// In play the sound button mutes all five sound sources and unmutes them on the second
		// click.
		tGame.Click("_soundBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Soundinfo"));
		string[] tSounds = { "BGSound", "ClickSound", "SelectSound", "CompletedSound", "StarSound" };
		Assert.All(tSounds, s => Assert.True(GameObject.Find(s).GetComponent<AudioSource>().mute));
		Assert.Equal("_soundBtnDown", TestGame.Background("_soundBtn"));
		tGame.Click("_soundBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("Soundinfo"));
		Assert.All(tSounds, s => Assert.False(GameObject.Find(s).GetComponent<AudioSource>().mute));
	}

	[Fact]
	public void LeavingALevelAsksFirst()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		tGame.CloseHowToPlay();
		tGame.Drag(TestGame.OnScreen("Piece1"), TestGame.OnScreen(new Vector3(-3, 2, 0)));
		tGame.Run("wait 1");
		// The menu button requests full-screen ad 2 and brings up the quit question after 0.5 s;
		// the Escape pressed in between requests no further ad.
		Assert.Contains("Request Show_FullScreen_Ads 2", tGame.Click("_menustyle"));
		Assert.DoesNotContain("Show_FullScreen_Ads", tGame.Run("key Escape"));
		tGame.Run("wait 0.5");
		Assert.True(TestGame.Drawn("_wantToQuit"));
		// The clock stands still while the question shows and runs again after No, with the state
		// back at Play.
		string tTime = TestGame.Text("Time");
		tGame.Run("wait 0.5");
		Assert.Equal(tTime, TestGame.Text("Time"));
		tGame.Click("_noStyle");
		tGame.Run("wait 0.5");
		Assert.False(TestGame.Drawn("_wantToQuit"));
		Assert.Equal(_eState.Play, TestGame.Get<GameManager>().State);
		Assert.NotEqual(tTime, TestGame.Text("Time"));

		tGame.Click("_menustyle");
		// Escape while the question shows closes it, and Yes leaves for the title.
		tGame.Run("wait 0.5", "key Escape", "wait 0.1");
		Assert.False(TestGame.Drawn("_wantToQuit"));
		tGame.Run("wait 1");
		tGame.Click("_menustyle");
		tGame.Run("wait 0.5");
		tGame.Click("_yesStyle");
		Assert.True(TestGame.Shown("MainMenu"));
		Assert.False(TestGame.Shown("PlayArea"));
	}

	[Fact]
	public void CompletingTheLastLevelShowsGameCompleted()
	{
		using TestGame tGame = new TestGame(prefs: "levelsCompleted=70");
		// On level 70 a solve shows the game-completed card instead of the level-completed one;
		// replay reloads level 70, and the menu button returns to the title.
		tGame.OpenLevel(70);
		tGame.CloseHowToPlay();
		tGame.Solve();
		tGame.Run("wait 2");
		Assert.True(TestGame.Drawn("_GameCompleted"));
		Assert.False(TestGame.Drawn("_LevelCompleted"));
		tGame.Click("_replaystyle");
		tGame.Run("wait 1.1");
		Assert.Equal(70, TestGame.Get<Create>()._loadLevel);
		Assert.False(TestGame.Drawn("_GameCompleted"));
		tGame.CloseHowToPlay();
		tGame.Solve();
		tGame.Run("wait 2");
		tGame.Click("_menustyle");
		Assert.True(TestGame.Shown("MainMenu"));
	}

	[Fact]
	public void CameraFitsTheScreenAndStoresPurchaseStatus()
	{
		using TestGame tGame = new TestGame();
		Camera tCamera = Camera.main;
		// The expected orthographic size is 12 * 768 / 710 ≈ 12.98.
		Assert.Equal(12 * 768 / 710f, tCamera.orthographicSize, 4);
		Screen.SetResolution(1920, 1080, false);
		tGame.Run("wait 0.1");
		// At 1920x1080 the view keeps a 4:3 shape: (4/3) / (16/9) = 0.75 of the width, centred
		// with 0.125 on each side. At 1024x1024 the view instead takes 0.75 of the height.
		Assert.Equal(new Rect(0.125f, 0, 0.75f, 1), tCamera.rect);
		Screen.SetResolution(1024, 1024, false);
		tGame.Run("wait 0.1");
		Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), tCamera.rect);
		// Going full screen makes the screen as wide as the display.
		Screen.fullScreen = true;
		tGame.Run("wait 0.1");
		Assert.Equal(Engine.DisplayResolution.width, Screen.width);
		// setPurchaseStatus stores its string unchanged under PurchaseStatus.
		TestGame.Get<CameraPosition>().setPurchaseStatus("true");
		Assert.Equal("true", PlayerPrefs.GetString("PurchaseStatus"));
	}

	[Fact]
	public void TextResolutionScalesTheFontToTheScreenWidth()
	{
		// Reset gives a 768-wide screen. Build holds Awake back, so fontSize is already 20 when
		// the scripts wake, and the first Step makes it 20 * 768 / 1024 = 15.
		Engine.Reset(768, 1024);
		GUIText tText = null;
		Engine.Build(() =>
		{
			GameObject tObject = new GameObject("Text");
			tText = tObject.AddComponent<GUIText>();
			tText.fontSize = 20;
			tObject.AddComponent<TextResolution>();
		});
		Engine.Step();
		Assert.Equal(15, tText.fontSize);
	}

	[Fact]
	public void PageViewPagesByKeysAndDragsUnlessTheScreenStopsIt()
	{
		Engine.Reset(1024, 768);
		CPageView tView = null;
		GUIItemsManager tScreen = null;
		Engine.Build(() =>
		{
			GameObject tCamera = new GameObject("Main Camera");
			tCamera.transform.position = new Vector3(0, 0, -10);
			tCamera.AddComponent<Camera>();
			new GameObject("ScreenManager").AddComponent<ScreenManager>();
			tScreen = new GameObject("GuiLevels").AddComponent<GUIItemsManager>();
			GameObject tMask = new GameObject("Mask");
			GameObject tMarker = new GameObject("Marker");
			tMarker.AddComponent<Renderer>().sharedMaterial = new Material();
			// Prefabs never run; the view and the indicator copy them, giving one mask at its
			// relative position and one marker per page.
			Engine.MakePrefab(tMask);
			Engine.MakePrefab(tMarker);
			GameObject tPages = new GameObject("Pages");
			tView = tPages.AddComponent<CPageView>();
			tView._ScrollType = eScrollType.ScorllHorizontal;
			tView._NumPages = 3;
			tView._MaskData = new[] { new Maskdata { _MaskPrefab = tMask, _MaskRelativePosition = new Vector3(1, 2, 3) } };
			tPages.AddComponent<CPagingIndicator>()._PageIndicatorPrefab = tMarker;
		});
		// Init is called by hand, and the view is given its ScreenManager, after Build has woken
		// everything.
		tScreen.Init();
		tView._ScreenMag = TestGame.Get<ScreenManager>();
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Mask(Clone)").transform.position);
		Engine.Step();
		CPagingIndicator tIndicator = TestGame.Get<CPagingIndicator>();
		Renderer[] tMarkers = Engine.Objects.Where(o => o.name == "Marker(Clone)").Select(o => o.GetComponent<Renderer>()).ToArray();
		Assert.Equal(3, tMarkers.Length);
		Transform tCamera = Camera.main.transform;
		void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(); }
		void Key(KeyCode key) { Engine.PressKey(key); Frames(1); }

		// Each page is 5 world units wide: page 1 puts the camera at x 5 and shows its marker at
		// alpha 1, while the others dim to 0.5.
		Key(KeyCode.RightArrow);
		Frames(120);
		Assert.Equal(5, tCamera.position.x, 1);
		Assert.Equal(1, tIndicator.GetCurrentPage());
		Assert.Equal(new[] { 0.5f, 1, 0.5f }, tMarkers.Select(r => r.material.color.a));

		void Drag(int from, int to, int step)
		{
			// Holds the pointer at each x from `from` to `to`, one frame each, then releases and
			// waits 2 s; to - from must be a multiple of step, or x never equals to + step. For
			// example, 600 to 400 by -20 gives 11 held frames.
			for (int x = from; x != to + step; x += step) { Engine.SetPointer(x, 300, true); Frames(1); }
			Engine.SetPointer(to, 300, false);
			Frames(120);
		}
		// A 200-pixel drag left moves on to page 2 (x 10). RightArrow on the last page stays
		// there, and four LeftArrows stop at page 0.
		Drag(600, 400, -20);
		Assert.Equal(10, tCamera.position.x, 1);
		Key(KeyCode.RightArrow);
		Frames(120);
		Assert.Equal(2, tIndicator.GetCurrentPage());
		Assert.Equal(10, tCamera.position.x, 1);
		for (int i = 0; i < 4; i++) Key(KeyCode.LeftArrow);
		Frames(120);
		Assert.Equal(0, tIndicator.GetCurrentPage());
		Assert.Equal(0, tCamera.position.x, 1);

		// A drag of a few pixels stays; a tap after a flick does not repeat the flick; an inverted
		// drag pages the way the camera followed.
		Drag(600, 590, -2);
		Assert.Equal(0, tCamera.position.x, 1);
		Drag(600, 480, -40);
		Drag(300, 300, 1);
		Assert.Equal(5, tCamera.position.x, 1);
		tView._InvertContol = true;
		Drag(600, 400, -20);
		Assert.Equal(0, tCamera.position.x, 1);

		// Once the GUI screen is named GuiStore, RightArrow leaves the view on page 0.
		tScreen.name = "GuiStore";
		Key(KeyCode.RightArrow);
		Frames(120);
		Assert.Equal(0, tIndicator.GetCurrentPage());
		Assert.Equal(0, tCamera.position.x, 1);
	}
}

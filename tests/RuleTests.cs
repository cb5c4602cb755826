/*
 * These tests start the game through TestGame, open a level or menu, and then check the game's
 * rules against what it stores, draws and prints. Private fields and methods are read, set or
 * called by reflection. Clicks, drags and waits go through the host, so timing-dependent behaviour
 * is exercised as it is in play. Each test builds a fresh game, and they run one at a time because
 * the engine state is global.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	static bool HasCrossing(Create create, params Vector3[] positions)
	{
		// The array is wrapped in an object array so that reflection passes it as Create's single
		// argument and does not spread it as several.
		return (bool)TestGame.Call(create, "HasCrossing", new object[] { positions });
	}

	[Fact]
	public void CrossingCountsOnlyLinesThatShareNoPieceAndCrossProperly()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		Create tCreate = TestGame.Get<Create>();
		// These four points form a diamond around the origin.
		Vector3 tTop = new Vector3(0, 1, 0), tLeft = new Vector3(-1, 0, 0), tBottom = new Vector3(0, -1, 0), tRight = new Vector3(1, 0, 0);
		// lines 0-1, 1-2, 2-3, 3-0 and 0-2
		Assert.True(HasCrossing(tCreate, tTop, tBottom, tLeft, tRight));
		// In ring order the four lines are the diamond's sides, and 0-2 is its vertical diagonal,
		// which meets the other lines only at pieces it shares with them.
		Assert.False(HasCrossing(tCreate, tTop, tLeft, tBottom, tRight));
		// piece 1 stands on line 2-3: touching is not crossing
		Assert.False(HasCrossing(tCreate, tTop, new Vector3(0.5f, -0.5f, 0), tBottom, tRight));
		// The lines through 0-1 and 2-3 would meet near (0.11, 1.11), which lies outside segment
		// 0-1, so a crossing of the extended lines does not count.
		Assert.False(HasCrossing(tCreate, tTop, tLeft, new Vector3(-3, 5, 0), tRight));
	}

	[Fact]
	public void EveryLevelStartsTangledAndCanBeSolved()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		GameManager tGameManager = TestGame.Get<GameManager>();
		Create tCreate = TestGame.Get<Create>();
		for (int tLevel = 1; tLevel <= 70; tLevel++)
		{
			tGameManager._loadLevel = tLevel;
			tCreate.onStart();
			// The piece count grows by one every five levels: levels 1 to 5 have 4 pieces, and
			// level 70 has 4 + 69 / 5 = 17.
			int tCount = 4 + (tLevel - 1) / 5;
			Vector3[] tPlaces = (Vector3[])TestGame.Field(tCreate, "mPlaces");
			int[] tStart = (int[])TestGame.Field(tCreate, "mPiecePlace");
			Assert.Equal(tCount, tPlaces.Length);
			// Four pieces give 5 lines, matching the comment in the first test.
			Assert.Equal(2 * tCount - 3, ((List<int[]>)TestGame.Field(tCreate, "mLineEnds")).Count);
			// Level 1 gets 12 moves and 40 seconds.
			Assert.Equal(3 * tCount, tCreate._moves);
			Assert.Equal(10 * tCount, tCreate._time);
			Assert.Equal(tLevel >= 11, tCreate._IsSlotPresent);
			Assert.Equal(tLevel >= 21 ? 1 : 0, tCreate._numberOfFixed);
			// From level 21 on, one piece is fixed, and it starts in place 0.
			if (tLevel >= 21) Assert.Equal(0, tStart[0]);
			Assert.True(HasCrossing(tCreate, tStart.Select(p => tPlaces[p]).ToArray()), "level " + tLevel);
			// The places in their own order form the untangled figure.
			Assert.False(HasCrossing(tCreate, tPlaces));
			tCreate.onStart();
			// A second onStart must give the same start, so each level's tangle can be repeated.
			Assert.Equal(tStart, (int[])TestGame.Field(tCreate, "mPiecePlace"));
			tGame.Run("wait 0.017");
		}
	}

	[Fact]
	public void AFixedPiecesSlotTakesNoOtherPiece()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(21);
		tGame.CloseHowToPlay();
		// Level 21 has 4 + 20 / 5 = 8 pieces, and piece 0 is fixed in slot 0.
		Vector3[] tBefore = Enumerable.Range(0, 8).Select(i => GameObject.Find("Piece" + i).transform.position).ToArray();
		tGame.Drag(TestGame.OnScreen("Piece3"), TestGame.OnScreen("Slot0"));
		Assert.Equal(tBefore, Enumerable.Range(0, 8).Select(i => GameObject.Find("Piece" + i).transform.position));
	}

	[Fact]
	public void StarsFollowTheShareOfTheMaximumAndTheBestIsKept()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		PlayAreaMenu tPlayArea = TestGame.Get<PlayAreaMenu>();
		PopUpManager tPopUps = TestGame.Get<PopUpManager>();
		// the maximum of level 1 is 10 + 12 * 3 + 40 * 5 = 246
		foreach ((int tSeconds, int tStars) in new[] { (33, 3), (32, 2), (26, 2), (25, 1), (16, 1), (15, 0) })
		{
			// The extra 0.9 seconds drops out, because the score uses whole seconds. For example,
			// 33 seconds gives 211 of 246, about 0.86, which earns 3 stars, while 32 seconds gives
			// 206, about 0.84, which earns 2.
			TestGame.SetField(tPlayArea, "mfTimeDisplay", tSeconds + 0.9f);
			tPlayArea.UpdateScore(1);
			Assert.Equal(tStars, tPopUps._StarCount);
			Assert.Equal(10 + 12 * 3 + tSeconds * 5, PlayerPrefs.GetInt("ScoreofLevel1"));
			// The score is rewritten with each lower result, but the star count stays at the first
			// pass's 3.
			Assert.Equal(3, PlayerPrefs.GetInt("StarsOnLevel1"));
		}
	}

	[Fact]
	public void ProgressIsKeptAndEndsAfterLevelSeventy()
	{
		using TestGame tGame = new TestGame(prefs: "levelsCompleted=5");
		tGame.OpenLevel(1);
		GameManager tGameManager = TestGame.Get<GameManager>();
		PopUpManager tPopUps = TestGame.Get<PopUpManager>();
		// Finishing a level below the saved progress leaves that progress unchanged.
		tGameManager.onLevelCompleted();
		Assert.Equal(5, PlayerPrefs.GetInt("levelsCompleted"));
		Assert.True(tPopUps._showLevelCompletedPopUp);

		tGame.OpenLevel(70);
		tGameManager.onLevelCompleted();
		// Finishing level 70 records 71 and shows the game-completed pop-up in place of the level
		// one.
		Assert.Equal(71, PlayerPrefs.GetInt("levelsCompleted"));
		Assert.True(tPopUps._showGameCompletedPopUp);
		Assert.False(tPopUps._showLevelCompletedPopUp);
	}

	[Fact]
	public void PopUpButtonsWaitForTheirTurn()
	{
		using TestGame tGame = new TestGame();
		tGame.OpenLevel(1);
		tGame.CloseHowToPlay();
		tGame.Solve();
		tGame.Run("wait 0.4");
		// Only 0.4 seconds after solving, the next button does not act yet.
		tGame.Click("_nextlevelstyle");
		Assert.True(TestGame.Drawn("_LevelCompleted"));
		tGame.Run("key Escape");
		Assert.True(TestGame.Shown("PlayArea"));
		tGame.Run("wait 1");
		// With next disabled, even a click after the wait leaves the pop-up in place.
		TestGame.Get<PopUpManager>()._isNxtEnabled = false;
		tGame.Click("_nextlevelstyle");
		Assert.True(TestGame.Drawn("_LevelCompleted"));
		tGame.Click("_replaystyle");
		tGame.Run("wait 1.1");
		Assert.Equal("01", TestGame.Text("Level"));
		Assert.False(TestGame.Drawn("_LevelCompleted"));

		tGame.Run("wait 1");
		tGame.Click("_menustyle");
		tGame.Run("wait 0.05");
		tGame.Click("_yesStyle");
		// A yes clicked 0.05 seconds after the menu button does nothing; the one after 0.5 seconds
		// leaves the level.
		Assert.True(TestGame.Shown("PlayArea"));
		tGame.Run("wait 0.5");
		tGame.Click("_yesStyle");
		Assert.True(TestGame.Shown("MainMenu"));

		tGame.OpenLevel(1);
		tGame.CloseHowToPlay();
		tGame.Solve();
		tGame.Run("wait 1.5", "key Escape");
		Assert.True(TestGame.Shown("MainMenu"));
	}

	[Fact]
	public void HighScoreKeepsAHigherStoredScore()
	{
		using TestGame tGame = new TestGame(prefs: new[] { "levelsCompleted=2", "ScoreofLevel1=10", "HighScore=100" });
		// A stored score of 10 must not replace the higher HighScore of 100.
		Assert.Contains("Request Show_Score", tGame.Click("_highScoreBtnStyle"));
		Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void FirstRunDefaultsAreWrittenOnce()
	{
		using TestGame tGame = new TestGame(prefs: new[] { "firstTime=1", "PurchaseStatus=true" });
		Assert.Equal("true", PlayerPrefs.GetString("PurchaseStatus"));
	}

	[Fact]
	public void ViewportKeepsAPortraitRatioCentred()
	{
		Engine.Reset(1024, 768);
		Camera tCamera = null;
		Engine.Build(() =>
		{
			GameObject tObject = new GameObject("Main Camera");
			tCamera = tObject.AddComponent<Camera>();
			tObject.AddComponent<AdjustCameraViewPort>()._RequiredRatio = new Vector2(3, 4);
		});
		Engine.Step();
		// The width share is 768 × 3/4 / 1024 = 0.5625, centred at x = (1 − 0.5625) / 2 = 0.21875.
		Assert.Equal(new Rect(0.21875f, 0, 0.5625f, 1), tCamera.rect);
		Screen.SetResolution(600, 1000, false);
		Engine.Step();
		// The height share is 600 × 4/3 / 1000 = 0.8, leaving y = 0.1.
		Assert.Equal(new[] { 0, 0.1f, 1, 0.8f }, new[] { tCamera.rect.x, tCamera.rect.y, tCamera.rect.width, tCamera.rect.height }.Select(f => (float)System.Math.Round(f, 4)));
	}

	[Fact]
	public void MicButtonsFollowTheMicrophoneState()
	{
		using TestGame tGame = new TestGame();
		ExternalInterfaceHandler.Instance.IsMicOn = false;
		tGame.Click("_SettingsBtnStyle");
		tGame.Run("wait 0.1");
		// Switching the microphone on while the settings are open must swap the buttons within
		// half a second.
		ExternalInterfaceHandler.Instance.IsMicOn = true;
		tGame.Run("wait 0.5");
		Assert.True(TestGame.Shown("OptOutOff") && !TestGame.Shown("OptOutOn"));
	}

	class MoveButtonsCaller : MonoBehaviour
	{
		public LevelMenu _Menu;

		/// <summary>
		/// Calls MoveButtons every frame, on top of the menu's own swipe handling.
		/// </summary>
		void Update() { _Menu.MoveButtons(); }
	}

	[Fact]
	public void MoveButtonsRunEachFrameTurnsItsOwnPage()
	{
		using TestGame tGame = new TestGame();
		tGame.Click("_playBtnStyle");
		GameObject.Find("LevelMenu").AddComponent<MoveButtonsCaller>()._Menu = TestGame.Get<LevelMenu>();
		tGame.Drag(new Vector2(450, 600), new Vector2(450, 300));
		tGame.Run("wait 1.5");
		// SlideButtons turns one page, MoveButtons a second
		Assert.True(TestGame.Drawn("_sLock", "46"));
		Assert.False(TestGame.Drawn("_sLock", "21"));
	}
}

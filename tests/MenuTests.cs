/*
 * Drives the title menu the way a player would, with typed key, button and axis commands sent
 * through a Play, and checks the highlighted entry or the screen text after each step. Each test
 * builds its own Play, which resets the static fields and gives it a fresh prefs file, and
 * disposing the Play fails the test if its log contains "Error" or "Exception". A setting lasts to
 * the next start only when the second Play is given the first one's prefs path.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reads the menu label of the single LoopMenuNavigation in the scene, so each move is checked
	/// by entry name rather than by screen position.
	/// </summary>
	static string Selected() { return ((LoopMenuNavigation)Object.FindObjectOfType(typeof(LoopMenuNavigation))).selectionLabel.text; }

	[Fact]
	public void TheTitleMenuCyclesByKeysButtonsAndTheDPadAndConfirmOpensTheEntry()
	{
		using var play = new Play();
		Assert.Equal("PLAY", Selected());
		// The entries form a loop of six: PLAY, SETTINGS, STATISTICS, LEADERBOARD, CREDITS, QUIT,
		// and then PLAY again.
		play.Do("press DownArrow");
		Assert.Equal("SETTINGS", Selected());
		play.Do("press Alternate Flip");
		Assert.Equal("STATISTICS", Selected());
		// The D-pad is an axis, so it is held at -1 for 0.2 seconds and then set back to 0; this
		// moves the selection one entry, from STATISTICS to LEADERBOARD.
		play.Do("axis GamePadVerticalDPad -1", "wait 0.2", "axis GamePadVerticalDPad 0");
		Assert.Equal("LEADERBOARD", Selected());
		// Flip steps back from LEADERBOARD to STATISTICS, and the three UpArrows then go past PLAY
		// and wrap round to QUIT.
		play.Do("press Flip", "press UpArrow", "press UpArrow", "press UpArrow");
		Assert.Equal("QUIT", Selected());
		// From QUIT, two DownArrows wrap round to PLAY and then SETTINGS, and the wait lets the
		// screen change finish before it is read.
		play.Do("press DownArrow", "press DownArrow", "press Return", "wait 1");
		Assert.Contains("SETTINGS  (UP", play.Look());
		Assert.DoesNotContain("CHOOSE", play.Look());
	}

	[Fact]
	public void EachSettingChangesAndLastsToTheNextStartAndBackReturns()
	{
		// The first session's prefs path is kept so that the second session reads back the
		// settings saved here.
		string prefs;
		using (var play = new Play())
		{
			prefs = play.prefs;
			PlayerPrefs.SetInt("TutorialPlayed", 1);
			// Return on SETTINGS opens the rows, and each later Return toggles the row under the
			// cursor, starting with anti-aliasing.
			play.Do("press DownArrow", "press Return", "wait 1", "press Return");
			Assert.Equal(4, QualitySettings.antiAliasing);
			play.Do("press DownArrow", "press Return");
			Assert.True(Screen.fullScreen);
			play.Do("press DownArrow", "press Return");
			Assert.True(MasterAudio.playlists["PlaylistController_TranceRoute"].muted);
			play.Do("press DownArrow", "press Return");
			Assert.Equal(0, MasterAudio.busVolumes["Game"]);
			play.Do("press DownArrow", "press Return", "press Return");
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			// These three toggles set the resolution, the tutorial and the language; once the
			// language is ESPAÑOL, the quality value reads BAJA.
			play.Do("press DownArrow", "press Return", "press DownArrow", "press Return", "press DownArrow", "press Return");
			string screen = play.Look();
			Assert.Contains("QUALITY BAJA", screen);
			Assert.Contains("RESOLUTION 1280 X 720", screen);
			Assert.Contains("> TUTORIAL ON", screen);
			Assert.Contains("ESPAÑOL", screen);
			Assert.DoesNotContain("MUSIC ON", screen);
			// The row after the language is the way back, and leaving it brings back the CHOOSE
			// prompt.
			play.Do("press DownArrow", "press Return", "wait 1");
			Assert.DoesNotContain("QUALITY", play.Look());
			Assert.Contains("CHOOSE", play.Look());
		}
		// A new Play resets the static fields, so the values checked here can only come from the
		// saved prefs file.
		using (var play = new Play(prefs: prefs))
		{
			Assert.Equal(0, MasterAudio.busVolumes["Game"]);
			Assert.Equal(1280, Screen.width);
			string screen = play.Do("press DownArrow", "press Return", "wait 1").Look();
			Assert.Contains("ANTI-ALIASING ON", screen);
			Assert.Contains("FULL SCREEN ON", screen);
			Assert.Contains("QUALITY BAJA", screen);
			Assert.Contains("TUTORIAL ON", screen);
			Assert.DoesNotContain("SOUND ON", screen);
			// Because the tutorial is ON, Play opens the tutorial's STEP 1, even though
			// TutorialPlayed was set to 1 in the first session.
			play.Do("press Escape", "wait 1", "press Return", "wait 3");
			Assert.Contains("STEP 1", play.Look());
		}
	}

	[Fact]
	public void StatisticsShowTheStoredTotalsAndTheAverageAndBackReturns()
	{
		using var play = new Play();
		PlayerPrefs.SetInt("HighestBasicScore", 1234);
		PlayerPrefs.SetInt("HighestBasicMultiplier", 5);
		// 3725 seconds is shown as 01h:02m:05s, and 3725 divided by 5 sessions gives 745 seconds,
		// which is shown as the average 00h:12m:25s.
		PlayerPrefs.SetFloat("TotalPlayTime", 3725);
		PlayerPrefs.SetInt("TotalSessions", 5);
		PlayerPrefs.SetInt("CubesCollected", 42);
		string screen = play.Do("press DownArrow", "press DownArrow", "press Return", "wait 1").Look();
		Assert.Contains("BEST SCORE 1234", screen);
		Assert.Contains("TOP LEVEL 5", screen);
		Assert.Contains("TOTAL PLAY TIME 01h:02m:05s", screen);
		Assert.Contains("SESSIONS 5", screen);
		Assert.Contains("AVERAGE SESSION 00h:12m:25s", screen);
		Assert.Contains("CUBES COLLECTED 42", screen);
		play.Do("press Escape", "wait 1");
		Assert.DoesNotContain("SESSIONS", play.Look());
		// DownArrow reaching SETTINGS shows that leaving the screen put the selection back on
		// PLAY.
		play.Do("press DownArrow");
		Assert.Equal("SETTINGS", Selected());
	}

	[Fact]
	public void TheLeaderboardShowsSavedScoresHighestFirstWithThePlayersRow()
	{
		using var play = new Play();
		Scoreoid.ScoreService.CreateScore("ZED", 900, (int)Difficulty.basic);
		GameManager.score = 500;
		GameManager.Instance.SaveGameData();
		GameManager.score = 300;
		GameManager.Instance.SaveGameData();
		string name = GameManager.playerName;
		// The generated player name is three capital letters followed by one or two digits.
		Assert.Matches("^[A-Z]{3}[0-9]{1,2}$", name);
		string screen = play.Do("press UpArrow", "press UpArrow", "press UpArrow", "press Return", "wait 1").Look();
		// Ranks are padded to eight digits, and ZED's row ends right after the score because it
		// has no "<- you" marker.
		Assert.Contains("00000001 ZED 900\n", screen);
		Assert.Contains("00000002 " + name + " 500   <- you", screen);
		Assert.Contains("00000003 " + name + " 300   <- you", screen);
		play.Do("press Return", "wait 1");
		Assert.DoesNotContain("ZED", play.Look());
		play.Do("press DownArrow");
		Assert.Equal("SETTINGS", Selected());
	}

	[Fact]
	public void CreditsShowAndBackReturns()
	{
		using var play = new Play();
		Assert.Contains("THANK YOU FOR PLAYING", play.Do("press UpArrow", "press UpArrow", "press Return", "wait 1").Look());
		play.Do("press Return", "wait 1");
		Assert.DoesNotContain("THANK YOU", play.Look());
		Assert.Contains("CHOOSE", play.Look());
	}

	[Fact]
	public void QuitEndsTheLoop()
	{
		using var play = new Play();
		// UpArrow from PLAY wraps round to QUIT.
		play.Do("press UpArrow", "press Return");
		Assert.True(Engine.quitRequested);
	}
}

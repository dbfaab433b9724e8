/*
 * Plays whole runs through a Play and the autopilot: Reach steers to a pickup or a block, Collect
 * and LevelUp repeat it, and invulnerability is switched so that only a chosen block ends the run.
 * The Run helper marks the tutorial as played, sets the level override, and presses Play and then
 * Space, so a test starts with a run under way. The tests then check the screen text, the saved
 * prefs, the statics and the sound and music lines in the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>A scene whose tutorial was played: Play shows the instructions, Space starts the run.</summary>
	static Play Run(bool steam = false, bool demo = false, int level = 0)
	{
		var play = new Play(steam, demo);
		PlayerPrefs.SetInt("TutorialPlayed", 1);
		// Tests pass the level just below the one they check, 8 or 3, so that LevelUp has only one
		// level left to climb.
		GameManager.Instance.multiplierOverride = level;
		// With TutorialPlayed set, StartPlay leaves the instructions on screen, and Space starts
		// the run.
		play.StartPlay().Do("press Space", "wait 0.1");
		return play;
	}

	/// <summary>
	/// While this is on, the autopilot can chase pickups without a block ending the run.
	/// </summary>
	static void Invulnerable(bool on) { PlayerBlockInteractionModel.Instance.invulnerable = on; }

	[Fact]
	public void FirstPlayRunsTheTutorialByPickupsToItsFinalMessageAndTheRealRun()
	{
		using var play = new Play();
		play.StartPlay();
		Assert.Equal(Difficulty.basic, GameManager.Instance.difficulty);
		Assert.Contains("STEP 1", play.Look());
		// Three pickups finish STEP 1, and ten more finish STEP 2.
		play.Collect(3);
		Assert.Contains("STEP 2", play.Do("wait 1").Look());
		play.Collect(10);
		play.Do("wait 3");
		Assert.Contains("YOU ARE READY", play.Look());
		play.Do("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialPlayed"));
		Assert.False(PlayerStateManager.inTutorial);
		Assert.True(play.Reach());
		// A single pickup in the real run scores 100 at level 1.
		Assert.Equal(100, GameManager.score);
	}

	[Fact]
	public void TutorialBlocksCountAsFailsAndChangeTheFinalMessage()
	{
		using var play = new Play();
		// Five seconds without steering lets a block hit the cube, which counts as one fail and
		// logs "Fail".
		play.StartPlay().Do("wait 5");
		Assert.Equal(1, TutorialManager.playerFails);
		Assert.Contains("Fail", play.log.ToString());
		play.Collect(13);
		Assert.Contains("YOU HIT BLOCKS", play.Do("wait 3").Look());
	}

	[Fact]
	public void LaterPlayShowsTheInstructionsAndSpaceStartsOneRun()
	{
		using var play = new Play();
		PlayerPrefs.SetInt("TutorialPlayed", 1);
		play.StartPlay();
		Assert.Contains("PRESS SPACE TO START", play.Look());
		play.Do("press Space", "wait 0.5");
		Assert.DoesNotContain("PRESS SPACE", play.Look());
		Assert.Contains("SCORE 0000", play.Look());
		Assert.Equal(500, LevelManager.blockPatternSpeed);
		Assert.Single(play.log.ToString().Split('\n'), l => l == "[sound] Begin");
		// A second Space during the run starts nothing new, so "Begin" is still logged only once.
		play.Do("press Space", "wait 0.5");
		Assert.Single(play.log.ToString().Split('\n'), l => l == "[sound] Begin");
	}

	[Fact]
	public void TheKeyboardMovesFlipsAndRidesTheWallsAndTheGamepadTouchAndTiltSteerWhenSet()
	{
		using (var play = Run())
		{
			// A fifth of a second of LeftArrow moves the cube to about x = -120, and half a second
			// more carries it over the edge onto the left wall at x = -200.
			play.Do("hold LeftArrow", "wait 0.2");
			Assert.Equal(VelociboxPlane.ground, GameManager.currentPlane);
			Assert.InRange(play.Cube.position.x, -130, -110);
			play.Do("wait 0.5");
			Assert.Equal(VelociboxPlane.left, GameManager.currentPlane);
			Assert.Equal(-200, play.Cube.position.x);
			// UpArrow flips the cube to the opposite plane, from the left wall to the right wall
			// at x = 200.
			play.Do("release LeftArrow", "press UpArrow");
			Assert.Equal(VelociboxPlane.right, GameManager.currentPlane);
			Assert.Equal(200, play.Cube.position.x);
			play.Do("press DownArrow", "press Space");
			Assert.Equal(VelociboxPlane.right, GameManager.currentPlane);
			// With flipEnabled off, neither the gamepad jump nor UpArrow flips the cube.
			PlayerController.flipEnabled = false;
			foreach (string switchingFlip in new[] { "press GamePadJump", "press UpArrow" })
			{
				play.Do(switchingFlip);
				Assert.Equal(VelociboxPlane.right, GameManager.currentPlane);
			}
			PlayerController.flipEnabled = true;
			// The gamepad stick at 0.8 for 0.2 seconds switches to gamepad control and moves the
			// cube more than 50 up the right wall.
			play.Do("axis GamePadHorizontal 0.8", "wait 0.2");
			Assert.True(play.scene.cube.GetComponent<PlayerController>().gamePadEnabled);
			Assert.True(play.Cube.position.y > 50);
		}
		using (var play = new Play())
		{
			// LeftArrow is held from the title screen. Once the tutorial shows STEP 1, releasing
			// it and waiting two seconds leaves the cube exactly where it stopped.
			play.Do("hold LeftArrow").StartPlay();
			Assert.Contains("STEP 1", play.Look());
			Vector3 stopped = play.Cube.position;
			play.Do("release LeftArrow", "wait 2");
			Assert.Equal(stopped, play.Cube.position);
		}
		using (var play = new Play(touch: true))
		{
			// A touch of the on-screen right button for 0.1 seconds moves the cube to about x =
			// 65, and the up button flips it from the ground to the ceiling.
			play.Do("touch RightButton", "wait 0.1");
			Assert.InRange(play.Cube.position.x, 55, 75);
			play.Do("untouch RightButton", "touch UpButton");
			Assert.Equal(VelociboxPlane.ceiling, GameManager.currentPlane);
		}
		using (var play = new Play(tilt: true))
		{
			// A tilt of -0.5 for 0.1 seconds moves the cube to about x = -70, and a tap flips it
			// to the ceiling.
			play.Do("tilt -0.5", "wait 0.1", "tilt 0", "wait 0.1");
			Assert.InRange(play.Cube.position.x, -75, -65);
			play.Do("tap");
			Assert.Equal(VelociboxPlane.ceiling, GameManager.currentPlane);
		}
	}

	[Fact]
	public void PickupsScoreByLevelFillTheMeterAndRaiseTheLevel()
	{
		using var play = Run();
		Invulnerable(true);
		play.Collect(1);
		Assert.Equal(100, GameManager.score);
		Assert.Equal(1, GameManager.multiplierMeter);
		// One pickup out of a requirement of six is 16.7%, which is shown as 16%.
		Assert.Contains("MeterFill 16%", play.Do("wait 0.1").Look());
		play.LevelUp(2);
		Assert.Equal(0, GameManager.multiplierMeter);
		// Reaching level 2 selects entry 1 of the basic fog colours and of the meter colours, and
		// saves Achievement2.
		Assert.Equal(GameObject.FindObjectOfType(typeof(FogColourChanger)) is FogColourChanger fog ? fog.basicFogColours[1] : default, RenderSettings.fogColor);
		var meter = (MultiplierMeterDisplay)GameObject.FindObjectOfType(typeof(MultiplierMeterDisplay));
		Assert.Equal(meter.meterColour[1], meter.multiplierMeterBackgroundSprite.color);
		Assert.Contains("LEVEL 2", play.Do("wait 0.5").Look());
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement2"));
		int before = GameManager.score;
		play.Collect(1);
		// At level 2 a pickup is worth at least 200; the check allows more because the chain can
		// add to it.
		Assert.True(GameManager.score - before >= 200);
	}

	[Fact]
	public void ACrashShowsGameOverSavesBestsAndTotalsThenReplayAndMenuWork()
	{
		using var play = Run();
		Invulnerable(true);
		play.Collect(1);
		Invulnerable(false);
		Assert.True(play.Reach("Blocks"));
		int score = GameManager.score;
		string screen = play.Do("wait 1").Look();
		Assert.Contains("GAME OVER", screen);
		// The score is padded to four digits, so a score of 100 is shown as "SCORE 0100".
		Assert.Contains("SCORE 0" + score, screen);
		Assert.Contains("BEST 0" + score, screen);
		Assert.Contains("NEW HIGH SCORE", screen);
		Assert.Equal(score, PlayerPrefs.GetInt("HighestBasicScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("HighestBasicMultiplier"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalSessions"));
		Assert.Equal(1, PlayerPrefs.GetInt("CubesCollected"));
		Assert.True(PlayerPrefs.GetFloat("TotalPlayTime") > 1);
		// Pattern speed is 0 after the crash and goes back to 500 once Return replays the run.
		Assert.Equal(0, LevelManager.blockPatternSpeed);
		play.Do("press Return", "wait 1.5");
		Assert.Contains("SCORE 0000", play.Look());
		Assert.Equal(500, LevelManager.blockPatternSpeed);
		Assert.True(play.Reach("Blocks"));
		// DownArrow moves from replay to the menu choice, and this second crash brings
		// TotalSessions to 2.
		play.Do("wait 1", "press DownArrow", "press Return", "wait 1");
		Assert.Contains("PLAY", play.Look());
		Assert.DoesNotContain("GAME OVER", play.Look());
		Assert.Equal(2, PlayerPrefs.GetInt("TotalSessions"));
	}

	[Fact]
	public void LevelNineUnlocksSuperOnceAndOnSuperPlaysTheEnding()
	{
		using var play = Run(level: 8);
		Invulnerable(true);
		play.LevelUp(9);
		Assert.Equal(9, GameManager.multiplier);
		Invulnerable(false);
		Assert.True(play.Reach("Blocks"));
		// The first crash at level 9 shows SUPER UNLOCKED, and GAME OVER follows three seconds
		// later.
		Assert.Contains("SUPER UNLOCKED", play.Do("wait 1").Look());
		Assert.Equal(1, PlayerPrefs.GetInt("SuperUnlocked"));
		Assert.Contains("GAME OVER", play.Do("wait 3").Look());

		// Keypad9 switches to super before Return replays, and super brings in its own music.
		play.Do("press Keypad9", "press Return", "wait 1.5");
		Assert.Equal(Difficulty.super, GameManager.Instance.difficulty);
		Assert.Contains("[music] TemptationLooped", play.log.ToString());
		Invulnerable(true);
		play.LevelUp(9);
		// On super at level 9, child 1 of the cube is active, and after the ending child 0 is
		// active.
		Assert.True(play.scene.cube.transform.GetChild(1).gameObject.activeSelf);
		Invulnerable(false);
		Assert.True(play.Reach("Blocks"));
		Assert.Contains("YOU HAVE WON", play.Do("wait 1").Look());
		Assert.Equal(600, LevelManager.blockPatternSpeed);
		// GameWon is saved only after the four-second ending, not as soon as YOU HAVE WON appears.
		Assert.Equal(0, PlayerPrefs.GetInt("GameWon"));
		play.Do("wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("GameWon"));
		Assert.Contains("GAME OVER", play.Look());
		Assert.True(play.scene.cube.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TheDemoEndsAtLevelFour()
	{
		using var play = Run(demo: true, level: 3);
		Invulnerable(true);
		// In the demo, reaching level 4 ends the run, saves the best score and stops the block
		// patterns.
		play.LevelUp(4);
		string screen = play.Do("wait 1").Look();
		Assert.Contains("END OF DEMO", screen);
		Assert.Equal(0, LevelManager.blockPatternSpeed);
		Assert.Equal(GameManager.score, PlayerPrefs.GetInt("HighestBasicScore"));
		Assert.Contains("SCORE " + GameManager.score.ToString("0000"), screen);
	}

	[Fact]
	public void PauseStopsAndResumesGameTime()
	{
		using var play = Run();
		play.Do("click PauseButton");
		float z = play.Look().Length > 0 ? BlockZ() : 0;
		Assert.Contains("(paused)", play.Do("wait 1").Look());
		// While paused, the nearest block pattern stays at the same z.
		Assert.Equal(z, BlockZ());
		play.Do("click PauseButton", "wait 0.5");
		Assert.True(BlockZ() < z - 200);
	}

	static float BlockZ()
	{
		// The smallest z among the BlockPattern objects, which is the pattern nearest the cube.
		return Object.FindObjectsOfType(typeof(BlockPattern)).Cast<BlockPattern>().Min(p => p.transform.position.z);
	}

	[Fact]
	public void HoldingUpRaisesTheBlurShownInItsGuiText()
	{
		using var play = new Play();
		// Holding Up for two seconds raises _blurSizeXY to about 2, within the range 1.9 to 2.1.
		play.Do("hold Up", "wait 2", "release Up");
		var blur = GameObject.Find("BlurPlane").GetComponent<Renderer>().material.GetFloat("_blurSizeXY");
		Assert.InRange(blur, 1.9f, 2.1f);
		// The GUI text shows the same float that the material holds.
		Assert.Contains("Current value: " + blur, play.Look());
	}
}

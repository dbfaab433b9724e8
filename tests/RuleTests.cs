/*
 * Checks the rules behind the menus and the runs by calling game types directly: the crypto round
 * trip for each difficulty, the colour swaps, the padding of scores and ranks, the chain payout,
 * the meter thresholds and the settings cycles. A Play supplies a fresh scene and the log check,
 * and its typed commands are used only where frames must pass or a settings row must be chosen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void CryptoGivesTheStringBackUnderEachDifficultyKeyAndOneKeyCantReadTheOther()
	{
		using var play = new Play();
		const string save = "HighScore=12345;Name=ABC";
		foreach (Difficulty difficulty in new[] { Difficulty.basic, Difficulty.super })
		{
			GameManager.Instance.difficulty = difficulty;
			// Trailing NUL characters are trimmed before the comparison. The round trip is checked
			// under each difficulty because the key follows GameManager's current difficulty.
			Assert.Equal(save, Crypto.Decrypt(Crypto.Encrypt(save)).TrimEnd('\0'));
		}
		string underSuper = Crypto.Encrypt(save);
		GameManager.Instance.difficulty = Difficulty.basic;
		// Text encrypted under the super key and then decrypted under the basic key must not come
		// back as the original.
		Assert.NotEqual(save, Crypto.Decrypt(underSuper).TrimEnd('\0'));
	}

	[Fact]
	public void DifficultyColoursFollowASwapAndUltraFollowsTheGeneratedColour()
	{
		using var play = new Play();
		var swapper = (DifficultyColorSwapper)Object.FindObjectOfType(typeof(DifficultyColorSwapper));
		// Keypad9 steps the difficulty from basic to super, then to ultra, then back to basic.
		play.Do("press Keypad9");
		Assert.Equal(swapper.superColor, swapper.sprite2D.color);
		play.Do("press Keypad9", "wait 0.2");
		Color first = swapper.sprite2D.color;
		Assert.Equal(DifficultyColorManager.ultraColor1, first);
		play.Do("wait 0.2");
		// On ultra the colour keeps changing over time, so after another 0.2 seconds it has moved
		// on from ultraColor1.
		Assert.NotEqual(first, swapper.sprite2D.color);
		play.Do("press Keypad9", "wait 0.2");
		Assert.Equal(swapper.basicColor, swapper.sprite2D.color);
	}

	[Fact]
	public void ScoresArePaddedToFourDigitsWithAMaskOfZeros()
	{
		using var play = new Play();
		GameOverManager gameOver = GameOverManager.Instance;
		var display = (ScoreDisplay)Object.FindObjectOfType(typeof(ScoreDisplay));
		// Values below four digits are padded with zeros, and 12345 is shown whole; the background
		// mask is always as many zeros as there are shown digits.
		foreach (var (value, shown) in new[] { (7, "0007"), (42, "0042"), (999, "0999"), (12345, "12345") })
		{
			gameOver.SetScoreLabels(gameOver.scoreLabel, gameOver.scoreBackgroundLabel, value);
			Assert.Equal(shown, gameOver.scoreLabel.text);
			Assert.Equal(new string('0', shown.Length), gameOver.scoreBackgroundLabel.text);
			GameManager.score = value;
			// The short wait lets ScoreDisplay pick up the new GameManager.score.
			play.Do("wait 0.05");
			Assert.Equal(shown, display.scoreLabel.text);
		}
	}

	[Fact]
	public void ThePoolPaysTheChainAtTenTwoOrOneAPointAndTheChainBreaksAfterThreeSeconds()
	{
		using var play = new Play();
		GameManager.Instance.StartGame();
		LevelManager.blockPatternSpeed = 0;
		// Three direct calls give chain 3 and the 300 base points.
		for (int hit = 0; hit < 3; hit++)
			GameManager.Instance.AddScore();
		Assert.Equal(3, GameManager.scoreChain);
		// Four seconds outlast the three-second chain window, and the expected total works out to
		// 588.
		play.Do("wait 4");
		// 31 ticks of chain 3 before the window closes: five while the pool is over 40 (x10), twenty over 20 (x2), six more (x1).
		Assert.Equal(300 + 5 * 30 + 20 * 6 + 6 * 3, GameManager.score);
		Assert.Equal(1, GameManager.scoreChain);
		Assert.Contains("[sound] PowerDown", play.log.ToString());
	}

	[Fact]
	public void TheMeterThresholdsFollowTheDifficulty()
	{
		using var play = new Play();
		var expected = new[]
		{
			(Difficulty.practice, new[] { 3, 6, 6, 6, 6, 6, 6, 6, 6, 3f }),
			(Difficulty.basic, new[] { 4, 6, 6, 6, 6, 6, 6, 6, 6, 3f }),
			(Difficulty.super, new[] { 3, 6, 6, 6, 6, 6, 6, 6, 6, 3f }),
			(Difficulty.ultra, new[] { 4, 5, 5.2f, 5.4f, 5.6f, 5.8f, 6, 6.5f, 7, 3 }),
		};
		foreach (var (difficulty, thresholds) in expected)
		{
			GameManager.Instance.difficulty = difficulty;
			// Each row maps levels 0 to 9 through NextRequiredMeter. Only ultra ramps up from
			// level 1, and every difficulty ends at 3.
			Assert.Equal(thresholds, Enumerable.Range(0, 10).Select(MultiplierMeter.NextRequiredMeter).ToArray());
		}
	}

	[Fact]
	public void QualityResolutionAndFieldOfViewCycleAndQualityDrivesTheLights()
	{
		using var play = new Play();
		// Opening SETTINGS and moving down four rows, past anti-aliasing, full screen, music and
		// sound, reaches quality.
		play.Do("press DownArrow", "press Return", "wait 1", "press DownArrow", "press DownArrow", "press DownArrow", "press DownArrow");
		var lights = (DynamicLightModeSwitcher)Object.FindObjectOfType(typeof(DynamicLightModeSwitcher));
		foreach (string quality in new[] { "ULTRA", "LOW", "BASIC", "SUPER" })
		{
			Assert.Contains("QUALITY " + quality, play.Do("press Return", "wait 0.2").Look());
			var modes = new[] { lights.topLight, lights.bottomLight, lights.leftLight, lights.rightLight }.Select(l => l.renderMode);
			// Only ULTRA sets three of the four lights to ForcePixel, and every other quality sets
			// none.
			Assert.Equal(quality == "ULTRA" ? 3 : 0, modes.Count(m => m == LightRenderMode.ForcePixel));
		}
		play.Do("press DownArrow");
		foreach (string resolution in new[] { "1280 X 720", "1600 X 900", "1920 X 1080", "1024 X 576" })
			Assert.Contains("RESOLUTION " + resolution, play.Do("press Return").Look());
		var camera = (Camera)Object.FindObjectOfType(typeof(Camera));
		foreach (int fieldOfView in new[] { 80, 120, 170, 20, 45 })
		{
			// The field of view is set by clicking rather than by a row, and the camera follows
			// each step, including the wrap from 170 to 20.
			Assert.Contains("FOV: " + fieldOfView, play.Do("click FOVButton", "wait 1").Look());
			Assert.Equal(fieldOfView, camera.fieldOfView);
		}
	}

	[Fact]
	public void LeaderboardRanksArePaddedToEightDigitsOrLeftBlank()
	{
		using var play = new Play();
		LeaderboardNode node = LeaderboardManager.Instance.leaderboardNodes[0];
		// Ranks are padded to eight digits, and -1 leaves the label empty.
		foreach (var (rank, shown) in new[] { (7, "00000007"), (42, "00000042"), (12345678, "12345678"), (-1, "") })
		{
			node.SetNode(rank, "ZED", "1");
			Assert.Equal(shown, node.rankingLabel.text);
		}
	}
}

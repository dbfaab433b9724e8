/*
 * Plays one session with Steam enabled, forcing it into level nine, then checks that Steam stats
 * and achievements and the game's own board and stats screens all report that run.
 */
using System;
using Steamworks;
using UnityEngine;
using Xunit;

public class SteamTests
{
	[Fact]
	public void StatsLevelNineSurvivalTimeAchievementsAndTheBoardReachSteam()
	{
		using var play = new Play(steam: true);
		Assert.Equal(Environment.UserName, GameManager.playerName);
		play.StartPlay().Collect(13);
		Assert.True(SteamUserStats.GetAchievement("initialized", out bool initialized) && initialized);
		// Forcing the multiplier and invulnerability lets the run reach level nine and stay alive
		// there without depending on play.
		GameManager.Instance.multiplierOverride = 8;
		PlayerBlockInteractionModel.Instance.invulnerable = true;
		play.Do("wait 7.5");
		play.LevelUp(9);
		play.Do("wait 3");
		PlayerBlockInteractionModel.Instance.invulnerable = false;
		Assert.True(play.Reach("Blocks"));
		SteamUserStats.GetStat("SurviveLevel9", out int survived);
		// Three waited seconds at level nine should count toward this stat.
		Assert.True(survived >= 3);
		SteamUserStats.GetStat("Achievement9", out int level9);
		Assert.Equal(1, level9);
		SteamUserStats.GetStat("HighestBasicScore", out int best);
		Assert.Equal(GameManager.score, best);
		SteamUserStats.GetStat("TotalSessions", out int sessions);
		Assert.Equal(1, sessions);

		// This key sequence must end on the board, where the player's row is marked.
		string screen = play.Do("wait 4", "press DownArrow", "press Return", "wait 1", "press UpArrow", "press UpArrow", "press UpArrow", "press Return", "wait 1").Look();
		Assert.Contains("00000001 " + Environment.UserName.ToUpper() + " " + best + "   <- you", screen);
		screen = play.Do("press Return", "wait 1", "press DownArrow", "press DownArrow", "press Return", "wait 1").Look();
		Assert.Contains("SESSIONS 1", screen);
		Assert.Contains("BEST SCORE " + best, screen);
		// The log shows the sessions figure was read from Steam.
		Assert.Contains("Get TotalSessions - True", play.log.ToString());
	}
}

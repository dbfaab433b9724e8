using UnityEngine;
using System.Collections.Generic;
using Steamworks;

/// <summary>
/// The Steam board of the current difficulty: found when a run is chosen, found and shown in the
/// leaderboard rows when the leaderboard is opened.
/// </summary>
public class SteamLeaderboardManager : MonoBehaviour
{
	public enum LeaderboardAction { find, findAndDownload }
	public LeaderboardAction leaderboardAction;
	private SteamLeaderboard_t leaderboard;

	static SteamLeaderboardManager _instance;

	public static SteamLeaderboardManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SteamLeaderboardManager)) as SteamLeaderboardManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Only basic and super have a board; the others show an empty one.
	/// </summary>
	public void GetLeaderboardData()
	{
		string boardName = null;
		switch (GameManager.Instance.difficulty)
		{
			case Difficulty.basic:
				boardName = "HighestBasicScore";
				break;
			case Difficulty.super:
				boardName = "HighestSuperScore";
				break;
		}

		List<(string username, int score)> scores = new List<(string, int)>();
		if (boardName != null)
		{
			leaderboard = SteamUserStats.FindLeaderboard(boardName);
			if (leaderboardAction == LeaderboardAction.findAndDownload)
			{
				foreach (LeaderboardEntry_t entry in SteamUserStats.DownloadLeaderboardEntries(leaderboard, 1, LeaderboardManager.Instance.leaderboardNodes.Length))
				{
					scores.Add((SteamFriends.GetFriendPersonaName(entry.m_steamIDUser), entry.m_nScore));
				}
			}
		}
		if (leaderboardAction == LeaderboardAction.findAndDownload)
		{
			LeaderboardManager.Instance.ShowLeaderboard(scores);
		}
	}

	/// <summary>
	/// Steam keeps the best score.
	/// </summary>
	public void SaveScore(int score, string board)
	{
		SteamUserStats.UploadLeaderboardScore(SteamUserStats.FindLeaderboard(board), score);
	}
}

// Stand-in for Steamworks (the Steam client API). There is no Steam client here: the signed-in user is
// the one this process runs as, and stats, achievements and leaderboards are kept in memory for this
// process; every call answers at once, and each achievement unlocked and score uploaded is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong steamID) { m_SteamID = steamID; }
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public static class SteamUser
	{
		/// <summary>The signed-in user's id, made from the name it runs as.</summary>
		public static CSteamID GetSteamID()
		{
			return new CSteamID(76561197960265728UL + SteamFriends.GetPersonaName().Aggregate(0UL, (id, c) => (id * 31 + c) % 1000000000UL));
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return Environment.UserName; }
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID ? GetPersonaName() : "";
		}
	}

	public static class SteamUserStats
	{
		static Dictionary<string, double> stats = new Dictionary<string, double>();
		static HashSet<string> achievements = new HashSet<string>();
		static List<string> leaderboardNames = new List<string>();
		static Dictionary<(ulong board, ulong user), int> leaderboardScores = new Dictionary<(ulong, ulong), int>();

		public static bool GetStat(string pchName, out int pData)
		{
			pData = stats.TryGetValue(pchName, out double value) ? (int)value : 0;
			return true;
		}

		public static bool GetStat(string pchName, out float pData)
		{
			pData = stats.TryGetValue(pchName, out double value) ? (float)value : 0;
			return true;
		}

		public static bool SetStat(string pchName, int nData) { stats[pchName] = nData; return true; }
		public static bool SetStat(string pchName, float fData) { stats[pchName] = fData; return true; }
		public static bool StoreStats() { return true; }
		public static bool SetAchievement(string pchName)
		{
			if (achievements.Add(pchName))
				UnityEngine.Debug.Log("[steam] achievement " + pchName + " unlocked");
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = achievements.Contains(pchName); return true; }

		/// <summary>Finds the board by name, making it where there is none yet.</summary>
		public static SteamLeaderboard_t FindLeaderboard(string pchLeaderboardName)
		{
			if (!leaderboardNames.Contains(pchLeaderboardName))
				leaderboardNames.Add(pchLeaderboardName);
			return new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)leaderboardNames.IndexOf(pchLeaderboardName) + 1 };
		}

		/// <summary>Keeps the signed-in user's best score.</summary>
		public static bool UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, int nScore)
		{
			var key = (hSteamLeaderboard.m_SteamLeaderboard, SteamUser.GetSteamID().m_SteamID);
			if (!leaderboardScores.TryGetValue(key, out int best) || nScore > best)
				leaderboardScores[key] = nScore;
			UnityEngine.Debug.Log("[steam] score " + nScore + " uploaded to " + leaderboardNames[(int)hSteamLeaderboard.m_SteamLeaderboard - 1] + ", best " + leaderboardScores[key]);
			return true;
		}

		/// <summary>The entries ranked from nRangeStart to nRangeEnd (1-based), highest first.</summary>
		public static LeaderboardEntry_t[] DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, int nRangeStart, int nRangeEnd)
		{
			return leaderboardScores.Where(p => p.Key.board == hSteamLeaderboard.m_SteamLeaderboard).OrderByDescending(p => p.Value)
				.Select((p, i) => new LeaderboardEntry_t { m_steamIDUser = new CSteamID(p.Key.user), m_nGlobalRank = i + 1, m_nScore = p.Value })
				.Where(e => e.m_nGlobalRank >= nRangeStart && e.m_nGlobalRank <= nRangeEnd).ToArray();
		}
	}
}

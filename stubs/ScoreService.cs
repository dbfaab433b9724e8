// Stand-in for the online score service (Scoreoid) that ScoreoidManager and LeaderboardManager used.
// The service is gone: scores are kept in memory for this process, and the best are returned highest
// first.
using System.Collections.Generic;
using System.Linq;

namespace Scoreoid
{
	public static class ScoreService
	{
		static List<(string username, int score, int difficulty)> scores = new List<(string, int, int)>();

		public static void CreateScore(string username, int score, int difficulty) { scores.Add((username, score, difficulty)); }

		public static List<(string username, int score)> GetBestScores(int difficulty, int limit)
		{
			return scores.Where(s => s.difficulty == difficulty).OrderByDescending(s => s.score).Take(limit).Select(s => (s.username, s.score)).ToList();
		}
	}
}

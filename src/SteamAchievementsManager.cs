/*
 * Unlocks a Steam achievement by its API name, then stores the stats so the unlock is sent to
 * Steam.
 */
using UnityEngine;
using Steamworks;

public class SteamAchievementsManager : MonoBehaviour
{
	static SteamAchievementsManager _instance;

	public static SteamAchievementsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SteamAchievementsManager)) as SteamAchievementsManager;
			}
			return _instance;
		}
	}

	public void SetAchievements(string achievementName)
	{
		SteamUserStats.SetAchievement(achievementName);
		SteamUserStats.StoreStats();
	}
}

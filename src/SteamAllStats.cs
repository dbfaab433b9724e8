using UnityEngine;

/// <summary>
/// The Steam stats as last read; the fields are filled by GetStat(name, out field).
/// </summary>
public class SteamAllStats : MonoBehaviour
{
	public int HighestBasicScore;
	public int HighestBasicMultiplier;
	public int HighestSuperScore;
	public int HighestSuperMultiplier;
	public int TotalSessions;
	public int CubesCollected;
	public float TotalPlayTime;

	static SteamAllStats _instance;

	public static SteamAllStats Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SteamAllStats)) as SteamAllStats;
			}
			return _instance;
		}
	}
}

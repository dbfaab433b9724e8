using UnityEngine;
using Scoreoid;

/// <summary>
/// Sends scores to the online score service under the player's name.
/// </summary>
public class ScoreoidManager : MonoBehaviour
{
	static ScoreoidManager _instance;

	public static ScoreoidManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(ScoreoidManager)) as ScoreoidManager;
			}
			return _instance;
		}
	}

	public void SaveScore(int score)
	{
		ScoreService.CreateScore(GameManager.playerName, score, (int)GameManager.Instance.difficulty);
	}
}

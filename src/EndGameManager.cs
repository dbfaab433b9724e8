using UnityEngine;

/// <summary>
/// The ending after super is won at level 9: the tunnel races on, then runs back, and the game is
/// stored as won before the game-over panel.
/// </summary>
public class EndGameManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public float raceSeconds = 2;
	public float reverseSeconds = 2;

	static EndGameManager _instance;

	public static EndGameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EndGameManager)) as EndGameManager;
			}
			return _instance;
		}
	}

	public void StartEndGame()
	{
		LevelManager.Instance.SetEndGameSpeed();
		tweenAlpha.PlayForward();
		Invoke("ReverseEndGame", raceSeconds);
	}

	void ReverseEndGame()
	{
		LevelManager.Instance.SetReverseEndGameSpeed();
		Invoke("FinishEndGame", reverseSeconds);
	}

	void FinishEndGame()
	{
		PlayerPrefs.SetInt("GameWon", 1);
		LevelManager.Instance.SetMenuSpeed();
		tweenAlpha.PlayReverse();
		HudManager.Instance.ShowGameOverPanel();
	}
}

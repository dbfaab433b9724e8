using UnityEngine;

/// <summary>
/// Shows the new-best banner on the game-over screen for a few seconds.
/// </summary>
public class HighScoreBannerManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public float showSeconds = 3;

	static HighScoreBannerManager _instance;

	public static HighScoreBannerManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(HighScoreBannerManager)) as HighScoreBannerManager;
			}
			return _instance;
		}
	}

	public void ShowNewHighScore()
	{
		tweenAlpha.PlayForward();
		Invoke("HideNewHighScore", showSeconds);
	}

	void HideNewHighScore()
	{
		tweenAlpha.PlayReverse();
	}
}

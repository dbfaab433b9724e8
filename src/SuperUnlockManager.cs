using UnityEngine;

/// <summary>
/// Reaching level 9 the first time unlocks super: its panel shows, then the game-over panel.
/// </summary>
public class SuperUnlockManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public float showSeconds = 3;

	static SuperUnlockManager _instance;

	public static SuperUnlockManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SuperUnlockManager)) as SuperUnlockManager;
			}
			return _instance;
		}
	}

	public void ShowSuperUnlocked()
	{
		PlayerPrefs.SetInt("SuperUnlocked", 1);
		tweenAlpha.PlayForward();
		Invoke("ShowGameOver", showSeconds);
	}

	void ShowGameOver()
	{
		tweenAlpha.PlayReverse();
		HudManager.Instance.ShowGameOverPanel();
	}
}

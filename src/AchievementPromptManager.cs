/*
 * Puts "LEVEL n" on the label, fades the prompt in and fades it out showSeconds later.
 */
using UnityEngine;

/// <summary>
/// Shows the level just reached for a few seconds.
/// </summary>
public class AchievementPromptManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public UILabel promptLabel;
	public float showSeconds = 2;

	static AchievementPromptManager _instance;

	public static AchievementPromptManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(AchievementPromptManager)) as AchievementPromptManager;
			}
			return _instance;
		}
	}

	public void ShowAchievementPrompt(int level)
	{
		promptLabel.text = "LEVEL " + level;
		tweenAlpha.PlayForward();
		// Cancelling a pending hide first means a second call restarts the full showSeconds
		// instead of hiding early.
		CancelInvoke("HidePrompt");
		Invoke("HidePrompt", showSeconds);
	}

	void HidePrompt()
	{
		tweenAlpha.PlayReverse();
	}
}

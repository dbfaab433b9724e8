using UnityEngine;

/// <summary>
/// A tutorial block was hit: a sound and a flash.
/// </summary>
public class BadBlockFeedback : MonoBehaviour
{
	public TweenAlpha flashTweenAlpha;

	static BadBlockFeedback _instance;

	public static BadBlockFeedback Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(BadBlockFeedback)) as BadBlockFeedback;
			}
			return _instance;
		}
	}

	public void FeedbackFailure()
	{
		MasterAudio.PlaySoundAndForget("Fail");
		flashTweenAlpha.ResetToBeginning();
		flashTweenAlpha.PlayForward();
	}
}

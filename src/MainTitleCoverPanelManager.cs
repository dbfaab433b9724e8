/*
 * Fades the cover in with TweenIn and out with TweenOut; closing the leaderboard calls TweenOut.
 */
using UnityEngine;

/// <summary>
/// Covers the title while the leaderboard is up.
/// </summary>
public class MainTitleCoverPanelManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;

	static MainTitleCoverPanelManager _instance;

	public static MainTitleCoverPanelManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MainTitleCoverPanelManager)) as MainTitleCoverPanelManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Nothing here tracks whether the cover shows; the tween alone holds that.
	/// </summary>
	public void TweenIn()
	{
		tweenAlpha.PlayForward();
	}

	public void TweenOut()
	{
		tweenAlpha.PlayReverse();
	}
}

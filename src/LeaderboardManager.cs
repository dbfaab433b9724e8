using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Scoreoid;

/// <summary>
/// Fills the leaderboard rows with the best scores and shows them; back or confirm closes it, lifts the
/// title's cover and shows the title.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public UIPanel uiPanel;
	public LeaderboardNode[] leaderboardNodes;

	static LeaderboardManager _instance;

	public static LeaderboardManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LeaderboardManager)) as LeaderboardManager;
			}
			return _instance;
		}
	}

	public void GetLeaderboardData()
	{
		ShowLeaderboard(ScoreService.GetBestScores((int)GameManager.Instance.difficulty, leaderboardNodes.Length));
	}

	/// <summary>
	/// Rows past the last score are left blank.
	/// </summary>
	public void ShowLeaderboard(List<(string username, int score)> scores)
	{
		for (int i = 0; i < leaderboardNodes.Length; i++)
		{
			if (i < scores.Count)
				leaderboardNodes[i].SetNode(i + 1, scores[i].username, scores[i].score.ToString());
			else
				leaderboardNodes[i].SetNode(-1, string.Empty, string.Empty);
		}
		tweenAlpha.PlayForward();
		StopCoroutine("ListenForInputs");
		StartCoroutine("ListenForInputs");
	}

	public void HideThisPanel()
	{
		if (uiPanel.alpha != 0)
			tweenAlpha.PlayReverse();

		MainTitleCoverPanelManager.Instance.TweenOut();
		MainTitleManager.Instance.ShowTitle();
		StopCoroutine("ListenForInputs");
	}

	/// <summary>
	/// Waits a frame first, so the press that opened the leaderboard doesn't close it.
	/// </summary>
	IEnumerator ListenForInputs()
	{
		while (true)
		{
			yield return null;
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("GamePadStart") || Input.GetButtonDown("GamePadJump") || Input.GetButtonDown("GamePadBack"))
			{
				MasterAudio.PlaySoundAndForget("Confirm");
				HideThisPanel();
			}
		}
	}
}

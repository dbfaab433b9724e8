/*
 * Fades the in-run HUD in at the start of a run and out at its end, then hands over to the
 * game-over screen.
 */
using UnityEngine;

public class HudManager : MonoBehaviour
{
	public TweenAlpha hudTweenAlpha;
	public GameObject instructionsPanel;

	static HudManager _instance;

	public static HudManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(HudManager)) as HudManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The run has started, so the instructions go.
	/// </summary>
	public void ShowGameHudPanel()
	{
		instructionsPanel.SetActive(false);
		hudTweenAlpha.PlayForward();
	}

	public void ShowGameOverPanel()
	{
		hudTweenAlpha.PlayReverse();
		GameOverManager.Instance.ShowGameOver();
	}

	public void HideAllPanels()
	{
		// Unlike the game-over path, this shows no other panel.
		instructionsPanel.SetActive(false);
		hudTweenAlpha.PlayReverse();
	}
}

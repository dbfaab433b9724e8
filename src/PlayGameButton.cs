/*
 * Starts play from the title menu. On confirm it hides the title, waits for the title
 * animation-end event to open either the tutorial or the instructions, and stops menu input. Each
 * handler unsubscribes itself after it runs, so it fires only once per confirm.
 */
using UnityEngine;

public class PlayGameButton : MonoBehaviour
{    
	public LoopMenuNavigation menuNavigation;

	//Buttons need "Confirm Selection" called by button or key press to activate
	public void ConfirmSelection()
	{ 
		// A missing "TutorialPlayed" key reads as 0, so a first launch takes the tutorial path at
		// basic difficulty.
		if(PlayerPrefs.GetInt("TutorialPlayed") == 0)
		{
			GameManager.Instance.difficulty = Difficulty.basic;
			DifficultyColorManager.Instance.ExternallyTriggerDifficultyColorSwap(Difficulty.basic);
			MainTitleManager.Instance.HideTitleAndShowTutorial();
			MainTitleManager.OnAnimationEnd += ShowTutorial;
		}
		else
		{
			MainTitleManager.Instance.HideTitle();
			MainTitleManager.OnAnimationEnd += ShowInstructions;
		}

		//Play "Confirm" sound.
		MasterAudio.PlaySoundAndForget("Confirm");
		
		menuNavigation.StopListenForInputs();

		if(GameManager.Instance.steam == true)
		{
			SteamLeaderboardManager.Instance.leaderboardAction = SteamLeaderboardManager.LeaderboardAction.find;
			SteamLeaderboardManager.Instance.GetLeaderboardData();
		}
	}

	void ShowTutorial ()
	{
		TutorialManager.Instance.StartTutorial();
		MainTitleManager.OnAnimationEnd -= ShowTutorial;
	}

	void ShowInstructions ()
	{
		InstructionsManager.Instance.ShowTutorial();
		MainTitleManager.OnAnimationEnd -= ShowInstructions;
	}
}

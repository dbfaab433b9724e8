using UnityEngine;

public class StatisticsButton : MonoBehaviour 
{	
	public LoopMenuNavigation menuNavigation;

	//Buttons need "Confirm Selection" called by button or key press to activate
	public void ConfirmSelection()
	{   
		MasterAudio.PlaySoundAndForget("Confirm");
		//Shows the Statistics
		MainTitleManager.Instance.HideTitle();
		StatisticsManager.Instance.ShowStatistics();

		menuNavigation.StopListenForInputs();
	}
}

using UnityEngine;

public class SettingsButton : MonoBehaviour
{    
	public LoopMenuNavigation menuNavigation;

	//Buttons need "Confirm Selection" called by button or key press to activate
	public void ConfirmSelection()
	{   
		//Play "Confirm" sound.
		MasterAudio.PlaySoundAndForget("Confirm");
		
		// Hide the title before showing settings, and stop this menu's input so the settings panel
		// owns navigation.
		MainTitleManager.Instance.HideTitle();
		SettingsManager.Instance.ShowSettings();
		
		menuNavigation.StopListenForInputs();
	}
}

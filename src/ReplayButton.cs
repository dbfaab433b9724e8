using UnityEngine;

public class ReplayButton : MonoBehaviour
{    
	public MenuNavigation menuNavigation;

	//Buttons need "Confirm Selection" called by button or key press to activate
	public void ConfirmSelection()
	{        
		GameOverManager.Instance.HideGameOver();
		// Hide the game-over screen before restarting, then stop menu input so the replay press is
		// not handled twice.
		PlayerStateManager.Instance.CubeSlam();
		//Play "Replay" sound.
		MasterAudio.PlaySoundAndForget("Replay");
		
		menuNavigation.StopListenForInputs();
	}
}

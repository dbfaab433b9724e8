/*
 * Switches from the title to the credits, then stops the looping menu's input handling so the
 * hidden menu no longer reacts to keys.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {

	public LoopMenuNavigation menuNavigation;

	#region MENU_NAVIGATION
	//---------------------------------- MENU_NAVIGATION --------------------------------------//
	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");
		MainTitleManager.Instance.HideTitle();
		CreditsManager.Instance.ShowCredits();

		menuNavigation.StopListenForInputs();
	}
	#endregion
}

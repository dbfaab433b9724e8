/*
 * Plays the confirm sound and uses SendMessage to ask the assigned manager's GameObject to run its
 * HideThisPanel method.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	public MenuNavigation menuNavigation;
	public MonoBehaviour managerScript;

	#region MENU_NAVIGATION
	//---------------------------------- MENU_NAVIGATION --------------------------------------//
	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");
		managerScript.SendMessage("HideThisPanel");
	}
	#endregion
}

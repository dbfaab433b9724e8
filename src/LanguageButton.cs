/*
 * Plays the confirm sound and moves the language manager on to its next language.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	#region MENU_NAVIGATION
	//---------------------------------- MENU_NAVIGATION --------------------------------------//
	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");
		LanguageManager.Instance.CycleLanguage();
	}
	#endregion
}

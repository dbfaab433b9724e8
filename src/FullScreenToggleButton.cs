/*
 * Start sets the check mark from the current full-screen state, and each confirm flips full-screen
 * mode and the mark together.
 */
using UnityEngine;

public class FullScreenToggleButton : MonoBehaviour {

	public GameObject checkMark;

	void Start () {
		
		if (Screen.fullScreen) {

			checkMark.SetActive(true);

		} else if (!Screen.fullScreen) {

			checkMark.SetActive(false);
		}
	}

	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");
		
		// The current Screen.fullScreen value, not a saved setting, decides which way the toggle
		// goes.
		if (Screen.fullScreen) {
			
			DisableFullScreen();
			
		} else if (!Screen.fullScreen) {
			
			EnableFullScreen();
		}
	}

	public void EnableFullScreen()
	{
		checkMark.SetActive(true);
		Screen.fullScreen = true;
	}

	public void DisableFullScreen()
	{
		checkMark.SetActive(false);
		Screen.fullScreen = false;
	}
}

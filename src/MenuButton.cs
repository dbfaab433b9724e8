/*
 * Menu entry that hides the game-over panel, shows the title and ends its MenuNavigation's input
 * loop.
 */
using UnityEngine;
public class MenuButton : MonoBehaviour {
	public MenuNavigation menuNavigation;

	public void ConfirmSelection() {
		GameOverManager.Instance.HideGameOver();
		MainTitleManager.Instance.ShowTitle();
		MasterAudio.PlaySoundAndForget("Confirm");
		menuNavigation.StopListenForInputs();
	}
	public void HideThisPanel() {
		GameOverManager.Instance.HideGameOver();
		MainTitleManager.Instance.ShowTitle();
		menuNavigation.StopListenForInputs();
	}
}

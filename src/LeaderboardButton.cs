/*
 * Covers the title and requests leaderboard data from the Steam or non-Steam manager, then stops
 * the looping menu's input handling.
 */
using UnityEngine;

public class LeaderboardButton : MonoBehaviour {

	public LoopMenuNavigation menuNavigation;

	#region MENU_NAVIGATION
	//---------------------------------- MENU_NAVIGATION --------------------------------------//
	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");
		MainTitleCoverPanelManager.Instance.TweenIn();
		
		if (GameManager.Instance.steam) {
			
			// The Steam manager is set to find and download before the request starts.
			SteamLeaderboardManager.Instance.leaderboardAction = SteamLeaderboardManager.LeaderboardAction.findAndDownload;
			SteamLeaderboardManager.Instance.GetLeaderboardData();
		
		}else{
		
			LeaderboardManager.Instance.GetLeaderboardData();
		}

		menuNavigation.StopListenForInputs();
	}
	#endregion
}

/*
 * Menu entry that turns two music playlists on or off, keeping the choice in PlayerPrefs under
 * MusicEnabled and mirroring it in GameManager.musicOn and a check mark.
 */
using UnityEngine;
public class MusicToggleButton : MonoBehaviour {

	public GameObject checkMark;

	void Start() {
		InitializeMusicSettings();
	}

	private void InitializeMusicSettings() {
		// On first run the key is written as 1 but nothing is unmuted and the check mark is left
		// as it is; stored values other than 0 count as on.
		if(PlayerPrefs.HasKey("MusicEnabled")) {
			switch(PlayerPrefs.GetInt("MusicEnabled")) {
			case 0:
				DisableMusic();
				break;
			case 1:
				EnableMusic();
				break;
			default:
				EnableMusic();
				break;
			}
		}
		else{
			PlayerPrefs.SetInt("MusicEnabled", 1);
		}
	}
	
	public void ConfirmSelection() {
		MasterAudio.PlaySoundAndForget("Confirm");
		// Toggles from GameManager.musicOn, not from the stored preference.
		if(GameManager.musicOn) {
			DisableMusic();
		}
		else if (!GameManager.musicOn) {
			EnableMusic();
		}
	}
	
	public void EnableMusic() {
		PlayerPrefs.SetInt("MusicEnabled", 1);
		GameManager.musicOn = true;
		MasterAudio.UnmutePlaylist("PlaylistController_Temptation");
		MasterAudio.UnmutePlaylist("PlaylistController_TranceRoute");
		checkMark.SetActive(true);
	}
	public void DisableMusic() {
		PlayerPrefs.SetInt("MusicEnabled", 0);
		GameManager.musicOn = false;
		MasterAudio.MutePlaylist("PlaylistController_TranceRoute");
		MasterAudio.MutePlaylist("PlaylistController_Temptation");
		checkMark.SetActive(false);
	}
}

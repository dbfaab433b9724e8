/*
 * Toggles all game audio. The saved "SoundEnabled" flag picks the start state, and each confirm
 * flips GameManager.soundOn. Enabling or disabling writes the flag, sets the three MasterAudio
 * buses to full or silent, and shows or hides the check mark.
 */
using UnityEngine;

public class SoundToggleButton : MonoBehaviour 
{
	public GameObject checkMark;
	
	void Start () 
	{
		InitializeSoundSettings();
	}
	
	void InitializeSoundSettings ()
	{
		//If SoundEnabled has been set use it, else default to on
		if(PlayerPrefs.HasKey("SoundEnabled"))
		{
			// Any saved value other than 0 enables sound.
			switch(PlayerPrefs.GetInt("SoundEnabled"))
			{
				case 0:
					DisableSound();
				break;
				
				case 1:
					EnableSound();
				break;
				
				default:
					EnableSound();
				break;
			}
		}
		else
		{
			// With no saved key, only the flag is stored; sound state and check mark are left as
			// they are.
			PlayerPrefs.SetInt("SoundEnabled", 1);
		}
	}
	
	public void ConfirmSelection()
	{
		MasterAudio.PlaySoundAndForget("Confirm");
		
		if(GameManager.soundOn == true)
		{
			DisableSound();
		}
		else if(GameManager.soundOn == false)
		{
			EnableSound();
		}
	}
	
	public void EnableSound()
	{
		PlayerPrefs.SetInt("SoundEnabled", 1);
		GameManager.soundOn = true;
		MasterAudio.SetBusVolumeByName("Game", 1f);
		MasterAudio.SetBusVolumeByName("VoiceOver", 1f);
		MasterAudio.SetBusVolumeByName("UI", 1f);
		checkMark.SetActive(true);
	}
	
	public void DisableSound()
	{
		PlayerPrefs.SetInt("SoundEnabled", 0);
		GameManager.soundOn = false;
		MasterAudio.SetBusVolumeByName("Game", 0f);
		MasterAudio.SetBusVolumeByName("VoiceOver", 0f);
		MasterAudio.SetBusVolumeByName("UI", 0f);
		checkMark.SetActive(false);
	}
}

/*
 * Keeps anti-aliasing, the saved "AAEnabled" preference and a check mark in step; Start restores
 * the saved choice and each confirm flips it.
 */
using UnityEngine;

public class AntiAliasingToggleButton : MonoBehaviour {

	public GameObject checkMark;

	void Start()
	{
		InitializeAASettings();
	}

	private void InitializeAASettings()
	{
		// A missing key is written as 0, and any stored value other than 1 is rewritten as 0, so
		// ConfirmSelection later sees only 0 or 1.
		if( PlayerPrefs.HasKey("AAEnabled")){
			switch (PlayerPrefs.GetInt("AAEnabled"))
			{
			case 0:
				DisableAA();
				break;
			case 1:
				EnableAA();
				break;
			default:
				DisableAA();
				break;
			} 
		}else{
			PlayerPrefs.SetInt("AAEnabled", 0);
			QualitySettings.antiAliasing = 0;
			checkMark.SetActive(false);
		}
	}

	public void ConfirmSelection () {

		MasterAudio.PlaySoundAndForget("Confirm");

		switch (PlayerPrefs.GetInt("AAEnabled"))
		{
		case 0:
			EnableAA();
			break;
		
		case 1:
			DisableAA();
			break;
		}
	}

	private void EnableAA()
	{
		QualitySettings.antiAliasing = 4;
		PlayerPrefs.SetInt("AAEnabled", 1);
		checkMark.SetActive(true);

	}

	private void DisableAA()
	{
		QualitySettings.antiAliasing = 0;
		PlayerPrefs.SetInt("AAEnabled", 0);
		checkMark.SetActive(false);
	}
}

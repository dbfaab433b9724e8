using UnityEngine;

/// <summary>
/// The settings entry that lets the tutorial play again: checked while the next Play runs it.
/// </summary>
public class TutorialToggleButton : MonoBehaviour
{
	public GameObject checkMark;

	static TutorialToggleButton _instance;

	public static TutorialToggleButton Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TutorialToggleButton)) as TutorialToggleButton;
			}
			return _instance;
		}
	}

	public void CheckIfTutorialWasPlayed()
	{
		checkMark.SetActive(PlayerPrefs.GetInt("TutorialPlayed") == 0);
	}

	public void ConfirmSelection()
	{
		MasterAudio.PlaySoundAndForget("Confirm");
		PlayerPrefs.SetInt("TutorialPlayed", PlayerPrefs.GetInt("TutorialPlayed") == 0 ? 1 : 0);
		CheckIfTutorialWasPlayed();
	}
}

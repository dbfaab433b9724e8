/*
 * The chosen index lives in a static field and in PlayerPrefs, and each change is broadcast
 * through TriggerChangeLanguage so listeners can update their text.
 */
using UnityEngine;

/// <summary>
/// Cycles the languages; the choice is kept in "Language" and shown by name on the language entry.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	public string[] languages;
	public UILabel languageLabel;
	public static int languageIndex;

	static LanguageManager _instance;

	public delegate void ChangeLanguageHandler(int languageIndex);
	public static event ChangeLanguageHandler TriggerChangeLanguage;

	public static LanguageManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
			}
			return _instance;
		}
	}

	void Start()
	{
		// Restores the saved choice at start; with no saved key GetInt gives 0, the first
		// language.
		SetLanguage(PlayerPrefs.GetInt("Language"));
	}

	public void CycleLanguage()
	{
		// Wraps around: with three languages, index 2 goes back to 0.
		SetLanguage((languageIndex + 1) % languages.Length);
	}

	void SetLanguage(int index)
	{
		languageIndex = index;
		PlayerPrefs.SetInt("Language", languageIndex);
		languageLabel.text = languages[languageIndex];
		if (TriggerChangeLanguage != null)
		{
			TriggerChangeLanguage(languageIndex);
		}
	}
}

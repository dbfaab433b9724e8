/*
 * Cycles the graphics quality level through 0 to 3. Each step saves the level in PlayerPrefs,
 * applies it through QualitySettings, relabels it in the current language and raises
 * OnQualityChange. The label is also refreshed whenever the language changes while this component
 * is enabled.
 */
using UnityEngine;

public class QualitySelectButton : MonoBehaviour 
{
	public UILabel selectedQualityLabel;
	public string[] lowLocalizedText;
	public string[] basicLocalizedText;
	public string[] superLocalizedText;
	public string[] ultraLocalizedText;
	/// <summary>
	/// Static, so it is shared by every instance; each localized array needs an entry for every
	/// language index.
	/// </summary>
	public static int qualityIndex;
	
	//Event that is called upon Quality Change
	public delegate void QualityChangeHandler();
	public static event QualityChangeHandler OnQualityChange;
	
	void Start () 
	{
		// With no saved key, 2 is stored first, so the read below returns 2 on a first run.
		if(!PlayerPrefs.HasKey("Quality"))
		{
			qualityIndex = 2;
			PlayerPrefs.SetInt("Quality", qualityIndex);
		}
		qualityIndex = PlayerPrefs.GetInt("Quality");
		QualitySettings.SetQualityLevel(qualityIndex);
	}
	
	void OnEnable()
	{
		LanguageManager.TriggerChangeLanguage += SetQualityLabel;
	}
	
	void OnDisable()
	{
		LanguageManager.TriggerChangeLanguage -= SetQualityLabel;
	}
	
	public void ConfirmSelection()
	{
		MasterAudio.PlaySoundAndForget("Confirm");
		ChangeQuality ();
	}
	
	void ChangeQuality ()
	{
		// Steps 0→1→2→3→0; a saved value outside 0–3 is left unchanged.
		switch(qualityIndex)
		{
			case 0:
				qualityIndex = 1;
				break;
		
			case 1:
				qualityIndex = 2;
				break;
		
			case 2:
				qualityIndex = 3;
				break;
			
			case 3:
				qualityIndex = 0;
				break;
		}
		
		PlayerPrefs.SetInt("Quality", qualityIndex);
		QualitySettings.SetQualityLevel(qualityIndex);

		SetQualityLabel(LanguageManager.languageIndex);

		OnQualityChange();
	}
	
	void SetQualityLabel (int languageIndex)
	{
		switch(qualityIndex)
		{
			case 0:
				selectedQualityLabel.text = lowLocalizedText[languageIndex];
			break;
		
			case 1:
				selectedQualityLabel.text = basicLocalizedText[languageIndex];
			break;
		
			case 2:
				selectedQualityLabel.text = superLocalizedText[languageIndex];
			break;
			
			case 3:
				selectedQualityLabel.text = ultraLocalizedText[languageIndex];
			break;
		}
	}
}

using UnityEngine;

public class ResolutionSelectButton : MonoBehaviour 
{
	public UILabel selectedResolutionLabel;
	public int width, height;
	
	void Start () 
	{
		//If it's a Mac use native Mac Resolutions set by the PlayerPrefs, if None are set pull defaults
		if(!PlayerPrefs.HasKey("ResolutionHeight"))
		{
			if(GameManager.Instance.useMacResolutions == true)
			{
				// Mac defaults to 1024x640, other platforms to 1024x576; both are the first entry
				// of their cycle.
				PlayerPrefs.SetInt("ResolutionHeight", 640);
				PlayerPrefs.SetInt("ResolutionWidth", 1024);
			}
			else
			{
				PlayerPrefs.SetInt("ResolutionHeight", 576);
				PlayerPrefs.SetInt("ResolutionWidth", 1024);
			}
		}
		width = PlayerPrefs.GetInt("ResolutionWidth");
		height = PlayerPrefs.GetInt("ResolutionHeight");
		// Keeps the current fullscreen state; only the size changes.
		Screen.SetResolution(width, height, Screen.fullScreen);
		
		selectedResolutionLabel.text = width + " X " + height;
	}
	
	public void ConfirmSelection()
	{
		MasterAudio.PlaySoundAndForget("Confirm");
		ChangeResolution ();
	}
	
	void ChangeResolution ()
	{
		if(GameManager.Instance.useMacResolutions == true)
		{
			//Cycle through Mac Resolutions using next height in the Resoluation List
			switch(height)
			{
				case 640:
					height = 720;
					width = 1152;
					break;
		
				case 720:
					height = 800;
					width = 1280;
					break;
		
				case 800:
					height = 640;
					width = 1024;
					break;
			}
		}
		else
		{
				//Cycle through PC Resolutions using next height in the Resoluation List
			switch(height)
			{
				case 576:
					height = 720;
					width = 1280;
					break;
		
				case 720:
					height = 900;
					width = 1600;
					break;
		
				case 900:
					height = 1080;
					width = 1920;
					break;
				
				case 1080:
					height = 576;
					width = 1024;
					break;
			}
		}
		
		//Store in PlayerPrefs
		PlayerPrefs.SetInt("ResolutionHeight", height);
		PlayerPrefs.SetInt("ResolutionWidth", width);
		Screen.SetResolution(width, height, Screen.fullScreen);
		
		selectedResolutionLabel.text = width + " X " + height;
	}
}

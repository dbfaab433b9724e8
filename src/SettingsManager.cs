using UnityEngine;
using System.Collections;

public class SettingsManager : MonoBehaviour 
{	
	//The alpha tween attached to this number.
	public TweenAlpha tweenAlpha;
	//The reference to the UI panel on this GameObject.
	public UIPanel uiPanel;
	
	public MenuNavigation menuNavigation;
	
	//Singleton instance reference.
	static SettingsManager _instance;

	//Event to activate Navigation Menu
	public delegate void NavigationMenuHandler(NavigationMenu navigationMenu);
	public static event NavigationMenuHandler ActivateNavigationMenu;

	//Provides access to the Singleton instance.
	public static SettingsManager Instance
	{
		get
		{
			// Looked up lazily and cached; stays null if no SettingsManager is in the scene.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SettingsManager)) as SettingsManager;
			}
			
			return _instance;
		}
	}
	
	public void ShowSettings()
	{
		TutorialToggleButton.Instance.CheckIfTutorialWasPlayed();
		tweenAlpha.PlayForward();
	}
	
	public void HideThisPanel()
	{
		// Reverse the fade only when the panel is visible, so hiding an already hidden panel does
		// not replay the tween.
		if (uiPanel.alpha != 0)
			tweenAlpha.PlayReverse();

		menuNavigation.StopListenForInputs();

		MainTitleManager.Instance.ShowTitle();
		
		// StopCoroutine by name only stops a coroutine started by the same name, which
		// StartListeningForInputs does.
		StopCoroutine("ListenForInputs");
	}

	public void ActivateNavigations()
	{
		if(uiPanel.alpha != 0)
		{
			// Throws if no listener is subscribed, since the event is raised without a null check.
			ActivateNavigationMenu(NavigationMenu.settingsMenu);
		}
	}
	
	public void StartListeningForInputs()
	{
		// Listens only once the fade-in has fully finished (alpha exactly 1).
		if(GetComponent<UIPanel>().alpha == 1)
			StartCoroutine("ListenForInputs");
	}
	
	IEnumerator ListenForInputs()
	{
		//Listen for back inputs while the panel is active
		//("Gamepad Back": X/Circle, "Escape": ESC)
		while(true)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("GamePadBack"))
			{
				MasterAudio.PlaySoundAndForget("Confirm");
				HideThisPanel();
			}
			yield return null;
		}
	}
}

/*
 * Fades the credits panel in and out; after the fade-in, listeners are told to enable the credits
 * menu, and hiding stops its input and brings the title back.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public UIPanel uiPanel;
	public MenuNavigation menuNavigation;

	static CreditsManager _instance;

	public delegate void NavigationMenuHandler(NavigationMenu navigationMenu);
	public static event NavigationMenuHandler ActivateNavigationMenu;

	public static CreditsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(CreditsManager)) as CreditsManager;
			}
			return _instance;
		}
	}

	public void ShowCredits()
	{
		tweenAlpha.PlayForward();
	}

	public void HideThisPanel()
	{
		// Only fades out a panel that is at least partly visible.
		if (uiPanel.alpha != 0)
			tweenAlpha.PlayReverse();

		menuNavigation.StopListenForInputs();

		MainTitleManager.Instance.ShowTitle();
	}

	/// <summary>
	/// Joined to the tween's onFinished: once shown, the credits menu listens.
	/// </summary>
	public void ActivateNavigations()
	{
		// Only a finished fade-in should enable the menu; after a fade-out the alpha is 0.
		if (uiPanel.alpha != 0)
		{
			ActivateNavigationMenu(NavigationMenu.creditsMenu);
		}
	}
}

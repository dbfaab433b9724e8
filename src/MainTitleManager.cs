using UnityEngine;

/// <summary>
/// Fades the title panel in and out. Once shown the title menu listens again; once hidden
/// OnAnimationEnd lets whoever waits on it go on.
/// </summary>
public class MainTitleManager : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public UIPanel uiPanel;

	static MainTitleManager _instance;

	public delegate void AnimationEndHandler();
	public static event AnimationEndHandler OnAnimationEnd;
	public delegate void NavigationMenuHandler(NavigationMenu navigationMenu);
	public static event NavigationMenuHandler ActivateNavigationMenu;

	public static MainTitleManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MainTitleManager)) as MainTitleManager;
			}
			return _instance;
		}
	}

	public void ShowTitle()
	{
		tweenAlpha.PlayForward();
	}

	public void HideTitle()
	{
		tweenAlpha.PlayReverse();
	}

	/// <summary>
	/// The tutorial itself starts from OnAnimationEnd once the title is gone.
	/// </summary>
	public void HideTitleAndShowTutorial()
	{
		HideTitle();
	}

	/// <summary>
	/// Joined to the tween's onFinished.
	/// </summary>
	public void TitleTweenFinished()
	{
		if (uiPanel.alpha == 1 && ActivateNavigationMenu != null)
		{
			ActivateNavigationMenu(NavigationMenu.titleMenu);
		}
		else if (uiPanel.alpha == 0 && OnAnimationEnd != null)
		{
			OnAnimationEnd();
		}
	}
}

/// <summary>
/// The menus that can take input; events pass one to enable it.
/// </summary>
public enum NavigationMenu
{
	titleMenu,
	settingsMenu,
	creditsMenu,
	gameOverMenu
}

/// <summary>
/// Whether a run is in progress or stopped.
/// </summary>
public enum GameState
{
	gameRunning,
	gameStopped
}

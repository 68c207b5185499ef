/// <summary>
/// States GameManager moves between; ChangeState parses these exact names.
/// </summary>
public enum GameState {
	gameplay,
	Pause,
	Win,
	Lose
}

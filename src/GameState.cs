/// <summary>
/// State of the level being played, kept in GameManager.CurrentGameState.
/// </summary>
public enum GameState
{
    None,
    GamePaused,
    GameResumed,
    GameLoose,
    GameWin
}

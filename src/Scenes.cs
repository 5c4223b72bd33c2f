/// <summary>
/// The game's scenes. Each name is the scene's name, so ToString() gives what SceneManager loads.
/// </summary>
public enum Scenes
{
    None,
    SplashScreen,
    MainMenu,
    LevelSelection,
    PlayerSelection,
    LoadingScreen,
    GamePlay,
    MultiplayerGameplay
}

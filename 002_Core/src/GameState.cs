/// <summary>
/// Stage of the game.
/// </summary>
public enum GameState
{
    Launcher,
    Scene
}

/// <summary>
/// The state of the run, kept by Master.
/// </summary>
public enum GameState
{
    None,
    Start,
    Running,
    Pause,
    Die,
    LevelComplete,
}

/// <summary>
/// The mode of play, kept by Master.
/// </summary>
public enum GameMode
{
    None,
    NormalRun,
}

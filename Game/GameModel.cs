/// <summary>
/// The hero model of a result (read from G_DataType.HERO). The code names no value.
/// </summary>
public enum GameModel
{
}

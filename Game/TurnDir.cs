/// <summary>
/// The way a boat or pet faces along the track.
/// </summary>
public enum TurnDir
{
    Left,
    Right,
}

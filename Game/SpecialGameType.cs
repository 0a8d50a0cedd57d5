/// <summary>
/// The kind of a SpecialGameEvent. The code names no kind yet.
/// </summary>
public enum SpecialGameType
{
}

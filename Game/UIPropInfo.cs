/// <summary>
/// A prop the interface asks the game to use (UIInterface.UseProp); the game reads none of it.
/// </summary>
public class UIPropInfo
{
}

/// <summary>
/// An event sent through GameEventDispatcher. Its name routes it: the listeners added under that
/// name get it. Each kind passes its own name (most declare it as a const Name) to this base.
/// </summary>
public class GameEvent
{
    public readonly string eventName;

    public GameEvent(string name)
    {
        eventName = name;
    }
}

/// <summary>
/// The character events by name: each value's ToString() is the Name of its event class
/// (CharacterDieEvent.Name is "CHARACTER_DIE_EVT"), the name listeners register under.
/// </summary>
public enum CHARACTER_EVENT
{
    CHARACTER_DIE_EVT,
    CHARACTER_GET_DEATH_EVT,
    CHARACTER_GET_HURT_EVT,
    CHARACTER_GET_OBSTACLE_EVT,
    CHARACTER_RESURRECTION_EVT,
}

/// <summary>
/// What a PetAnimatorEvent asks the pet models to play.
/// </summary>
public enum PetAnimatorEventType
{
    Stand,
    Run,
    Attack,
    Skill,
}

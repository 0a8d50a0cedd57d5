/// <summary>
/// The sounds a finishing skill cues at its keyframes (EndSkillSoundKeyframe).
/// </summary>
public enum EndSkillSoundType
{
    open6,
    open9,
}

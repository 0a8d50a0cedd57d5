/// <summary>
/// Told the index of the skill button that was pressed.
/// </summary>
public delegate void CallBack_SkillSelect(int index);

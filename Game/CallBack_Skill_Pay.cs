/// <summary>
/// Called after a skill button was pressed, to refresh the pay state of the buttons.
/// </summary>
public delegate void CallBack_Skill_Pay();

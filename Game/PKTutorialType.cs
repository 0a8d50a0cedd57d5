/// <summary>
/// The PK tutorial's steps in order (TutorialManager walks them from 1).
/// </summary>
public enum PKTutorialType
{
    None,
    翻滚,
    攻击,
    防御,
}

/// <summary>
/// A config row whose properties are entries of the addition table (AdditionManager).
/// </summary>
public interface IPropertyData
{
    /// <summary>
    /// The addition id of property index at the given level.
    /// </summary>
    int getPropertyDataByLevel(int level, int index);
}

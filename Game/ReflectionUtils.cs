/// <summary>
/// An empty class with no members, so it adds no behaviour.
/// </summary>
public class ReflectionUtils {
}

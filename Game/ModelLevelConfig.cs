/// <summary>
/// The level config's single instance (ModelLevelManager asks for it before loading the levels).
/// </summary>
public class ModelLevelConfig
{
    private static ModelLevelConfig _instance;

    public static ModelLevelConfig getInstance()
    {
        if (_instance == null)
            _instance = new ModelLevelConfig();
        return _instance;
    }
}

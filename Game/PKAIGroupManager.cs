/// <summary>
/// The PK opponents' tuning by rank group, read on first use from Resources/data/PKAIConfig.xml
/// (an array of PKAIConfig in rising pkGroup order): a group's config serves its own rank and the
/// ranks above it up to the next group's.
/// </summary>
public class PKAIGroupManager
{
    private const string c_fileName = "data/PKAIConfig";

    private static PKAIGroupManager _instance;

    private PKAIConfig[] m_configs;

    public static PKAIGroupManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PKAIGroupManager();
                _instance.m_configs = XMLReader<PKAIConfig[]>.ImportXMLDataInPlayingMode(c_fileName);
            }
            return _instance;
        }
    }

    /// <summary>
    /// The config of the highest group not above rank; below every group, the lowest group's.
    /// </summary>
    public PKAIConfig GetPKAIConfig(RankEnum rank)
    {
        PKAIConfig config = m_configs[0];
        for (int i = 1; i < m_configs.Length; i++)
        {
            if (m_configs[i].pkGroup <= rank)
                config = m_configs[i];
        }
        return config;
    }
}

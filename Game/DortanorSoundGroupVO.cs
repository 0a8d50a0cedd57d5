/// <summary>
/// 音效组配置（xml中的一行）：count is the number of sounds the group can play at once.
/// </summary>
public class DortanorSoundGroupVO
{
    public int id;
    public string name;
    public int count;
}

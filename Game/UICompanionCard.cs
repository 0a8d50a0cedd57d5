using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A companion's card: its picture, name and level, the lock while it is not owned; the front card
/// (isFront) is lit, the one beside it is not.
/// </summary>
public class UICompanionCard : MonoBehaviour
{
    public Image m_image;
    public Text m_textName;
    public Text m_textLevel;
    public GameObject m_objectLock;
    public GameObject m_objectLight;

    /// <summary>
    /// The card of the companion at index (1-based, CompanionManager's).
    /// </summary>
    public void init(int index, bool isFront)
    {
        Refresh(CompanionManager.instance.getCompanionByIndex(index), isFront);
    }

    public void initByItemID(int itemID, bool isFront)
    {
        Refresh(CompanionManager.instance.getCompanionByItemID(itemID), isFront);
    }

    private void Refresh(CompanionConfig config, bool isFront)
    {
        GameHelper.SetSpriteCustom(m_image, config.Iitem.spriteName);
        m_textName.text = config.Iitem.name;
        m_textLevel.text = GameHelper.getLevel(config).ToString();
        m_objectLock.SetActive(!config.isGet());
        m_objectLight.SetActive(isFront);
    }
}

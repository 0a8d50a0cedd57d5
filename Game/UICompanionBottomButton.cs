using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One battle slot of the companion panel: the head of the companion carried there, or the empty
/// mark (itemID -1).
/// </summary>
public class UICompanionBottomButton : MonoBehaviour
{
    public Image m_spriteHead;
    public GameObject m_objectEmpty;

    public void init(int itemID)
    {
        bool isEmpty = itemID == -1;
        m_objectEmpty.SetActive(isEmpty);
        m_spriteHead.gameObject.SetActive(!isEmpty);
        if (!isEmpty)
            GameHelper.SetSpriteCustom(m_spriteHead, CompanionManager.instance.getCompanionByItemID(itemID).headIcon);
    }
}

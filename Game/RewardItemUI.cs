/*
 * Fills one reward slot from an item: the item's sprite goes on the icon, the count goes through a
 * format string, and an optional marker object and extra sprite can be set.
 */
using ServerLib;
using UnityEngine;
using UnityEngine.UI;

public class RewardItemUI : MonoBehaviour
{
    public Text m_labNum;
    public Image m_icon;
    public GameObject m_other;
	public Image m_image;

    public void init(Item item, string stf = "X{0}", bool isShowOther = false, Sprite sprite = null)
    {
        if (m_icon != null) GameHelper.SetSpriteCustom(m_icon, item.spriteName);
        // The count fills {0} of stf, e.g. "X{0}" with 5 gives "X5".
        if (m_labNum != null) m_labNum.text = string.Format(stf, item.Count);
        if (m_other != null)
        {
            m_other.SetActive(isShowOther);
        }
		if (m_image != null)
		{
			GameHelper.SetSpriteCustom(m_image, sprite);
		}
    }

    public void init(int itemID, int count, string stf = "X{0}", bool isShowOther = false)
    {
        // Clones an item with the given count; no sprite is passed, so m_image receives a null
        // sprite.
        init(ItemManager.instance.CloneItem(itemID, count), stf, isShowOther);
    }
}

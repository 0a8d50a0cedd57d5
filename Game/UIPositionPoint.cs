/*
 * Draws page-indicator dots: shows count dots spaced m_nodeInterval apart and centered on the
 * parent, fills the one at index, and hides any extra dots. Dots beyond the list are cloned from
 * the first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPositionPoint : MonoBehaviour
{
    public List<Image> m_listNode;
    public Sprite m_spriteNodesEmpty;
    public Sprite m_spriteNodesFill;
    public float m_nodeInterval = 50;
    public void init(int index, int count)
    {
        // With no template dot nothing changes.
        if (m_listNode.Count <= 0) return;
        // E.g. count 5 and interval 50 give width 200, placing dots from -100 to 100.
        float width = (count - 1) * m_nodeInterval;

        for (int i = 0; i < count; i++)
        {
            if (i >= m_listNode.Count)
            {
                // Clones copy the parent and scale of the first dot.
                var image = GameObject.Instantiate<Image>(m_listNode[0]);
                m_listNode.Add(image);
                image.transform.SetParent(m_listNode[0].transform.parent);
                image.transform.localScale = m_listNode[0].transform.localScale;
            }
            m_listNode[i].gameObject.SetActive(true);
            m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - width / 2, 0);
            // An index outside 0 to count-1 leaves every dot empty.
            GameHelper.SetSpriteCustom(m_listNode[i], i == index ? m_spriteNodesFill : m_spriteNodesEmpty);
        }

        for (int i = count; i < m_listNode.Count; i++)
        {
            m_listNode[i].gameObject.SetActive(false);
        }
    }
}

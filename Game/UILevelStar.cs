/*
 * Shows a rating as a row of filled and empty images, filling the first N images from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelStar : MonoBehaviour
{
    public List<Image> m_listBlood;
    public Sprite m_stringBlood;
    public Sprite m_stringEmpty;

    private int m_bloodNumber;


    public void init(int @var)
    {
        // Clamped to the number of images, e.g. 5 with 3 images gives 3, and -1 gives 0.
        m_bloodNumber = Mathf.Clamp(@var, 0, m_listBlood.Count);

        for (int i = 0; i < m_listBlood.Count; i++)
        {
            // Index i is filled when it is below the clamped count, so fills run from the start of
            // the list.
            GameHelper.SetSpriteCustom(m_listBlood[i], i < m_bloodNumber ? m_stringBlood : m_stringEmpty);
        }
    }

    public int GetBloodNumber()
    {
        return m_bloodNumber;
    }

    public int GetBloodCount()
    {
        return m_listBlood.Count;
    }

    [ContextMenu("test")]
    void test()
    {
        init(1);
    }

}

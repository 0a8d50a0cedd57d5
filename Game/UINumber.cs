/*
 * Lays out a string as a row of sprite images, one per character, with the sprite named by
 * formatting the character into m_stringName. Images past the list are cloned from the first,
 * leftovers are hidden, each image keeps the first image's size-to-sprite ratio, and the row is
 * placed around the clamped anchor. After init, width and height hold the row's size, and the
 * callback runs last.
 */
using System.Collections.Generic;
using CommLib;
using UnityEngine;
using UnityEngine.UI;

public class UINumber : MonoBehaviour
{
    public List<Image> m_listSprite;
    public Vector2 m_anchor;
    public string m_stringName;
    public float m_offsetWidth;
    private float _width;
    private float _height;
    CallBack_Void m_callBack;
    Color m_colorOrigin = Color.white;

    public void Awake()
    {
        // The first image's color is stored so clones start with the original tint rather than a
        // tint changed later.
        if (m_listSprite.Count > 0)
        {
            m_colorOrigin = m_listSprite[0].color;
        }
    }

    public float width
    {
        get
        {
            return _width;
        }
    }
    public float height
    {
        get
        {
            return _height;
        }
    }

    /// <summary>
    /// Keeps both anchor components between 0 and 1.
    /// </summary>
    void initAnichor()
    {
        float x = Mathf.Clamp01(m_anchor.x);
        float y = Mathf.Clamp01(m_anchor.y);
        m_anchor.Set(x, y);
    }

    public void init(string number, CallBack_Void callBack = null)
    {
        m_callBack = callBack;
        // With no template image nothing is laid out; the callback is stored but not invoked.
        if (m_listSprite.Count <= 0) return;
        initAnichor();
        _width = 0;
        _height = 0;

        // The first image's current size divided by its preferred size, measured before any sprite
        // change and then applied to every character so all share one scale.
        float widthScale = m_listSprite[0].rectTransform.sizeDelta.x / m_listSprite[0].preferredWidth;
        float heightScale = m_listSprite[0].rectTransform.sizeDelta.y / m_listSprite[0].preferredHeight;
        for (int i = 0; i < number.Length; i++)
        {
            if (i >= m_listSprite.Count)
            {
                // Clones copy the parent, scale, rotation and original color of the first image.
                var item = GameObject.Instantiate<Image>(m_listSprite[0]);
                item.transform.SetParent(m_listSprite[0].transform.parent);
                item.transform.localScale = m_listSprite[0].transform.localScale;
                item.transform.localRotation = m_listSprite[0].transform.localRotation;
                item.color = m_colorOrigin;
                m_listSprite.Add(item);
            }
            m_listSprite[i].gameObject.SetActive(true);
            // Each character fills {0} of m_stringName to name its sprite.
            ImageUtil.SetSprite(
                m_listSprite[i],
                string.Format(m_stringName, number[i])
                );
            m_listSprite[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_listSprite[i].preferredWidth * widthScale);
            m_listSprite[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_listSprite[i].preferredHeight * heightScale);
            // Width adds each image plus m_offsetWidth; height keeps the tallest image.
            _width += m_listSprite[i].rectTransform.sizeDelta.x + m_offsetWidth;
            _height = Mathf.Max(m_listSprite[i].rectTransform.sizeDelta.y, _height);
        }
        for (int i = number.Length; i < m_listSprite.Count; i++)
        {
            m_listSprite[i].gameObject.SetActive(false);
        }
        // E.g. width 100 and anchor x 0.5 start the row at -50; height 40 gives y 20 at anchor y 0
        // and y -20 at anchor y 1. Each image is centered at x plus half its step.
        float x = -_width * m_anchor.x;
        float y = _height / 2 - _height * m_anchor.y;
        for (int i = 0; i < number.Length; i++)
        {
            m_listSprite[i].transform.localPosition = new Vector3(x + (m_listSprite[i].rectTransform.sizeDelta.x + m_offsetWidth) / 2, y);
            x += m_listSprite[i].rectTransform.sizeDelta.x + m_offsetWidth;
        }
        HowinLog.Log("m_listSprite", m_listSprite.Count);
        if (m_callBack != null) m_callBack();
    }
}

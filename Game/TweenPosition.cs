using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides the object to its place in the view from m_from (a local offset), over m_duration.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 m_from;
    public float m_duration = 0.3f;

    private bool m_hasPlace = false;
    private Vector3 m_place;

    public void init()
    {
        if (!m_hasPlace)
        {
            m_hasPlace = true;
            m_place = transform.localPosition;
        }
        DOTween.Pause(transform);
        transform.localPosition = m_place + m_from;
        transform.DOLocalMove(m_place, m_duration);
    }
}

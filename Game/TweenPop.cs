using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pops the object in: from nothing to its full size, after m_delay, over m_duration.
/// </summary>
public class TweenPop : MonoBehaviour
{
    public float m_duration = 0.3f;
    public float m_delay = 0;

    public void init()
    {
        DOTween.Pause(transform);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, m_duration).SetDelay(m_delay).SetEase(Ease.OutBack);
    }
}

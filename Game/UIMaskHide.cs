/*
 * Animates the size of a RectTransform along one axis, between m_start and m_final. init begins a
 * DOTween value tween, forward with m_delay or backward without a delay, and returns it. initStart
 * and initFinal instead snap straight to one end. Every size change also calls show, which nudges
 * local z alternately up and down by 1. With m_auto set, enabling plays the animation forward and
 * disabling snaps back to the start size.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// ui遮罩UI展示方式
/// </summary>
public class UIMaskHide : MonoBehaviour
{
	public bool m_auto = false;
    /// <summary>
    /// 展示方式，x轴或者y轴
    /// </summary>
    public RectTransform.Axis m_type;
    /// <summary>
    /// ui遮罩范围
    /// </summary>
    private RectTransform _rect;
    private RectTransform m_rect
    {
        get
        {
            if (_rect == null)
            {
                _rect = transform as RectTransform;
            }
            return _rect;
        }
    }

    private RectMask2D _mask;
    private RectMask2D m_mask
    {
        get
        {
            if (_mask == null)
            {
                _mask = GetComponent<RectMask2D>();
            }
            return _mask;
        }
    }

    /// <summary>
    /// 展示延迟，开始的尺度，结束的尺度，规定结束时间
    /// </summary>
    public float m_delay,m_duration;
    public float m_start, m_final;

    private Tweener m_tween;
    public void Awake()
    {
        // Both ends are clamped to at least 1, so a zero or negative value set in the inspector
        // becomes 1.
        m_start=Mathf.Max(1, m_start);
        m_final=Mathf.Max(1, m_final);
    }
    public void initStart()
    {
        if (m_tween != null) m_tween.Pause();
        m_rect.SetSizeWithCurrentAnchors(m_type, m_start);
        show();
    }
    public void initFinal()
    {
        if (m_tween != null) m_tween.Pause();
        m_rect.SetSizeWithCurrentAnchors(m_type, m_final);
        show();
    }
    public Tweener init(bool isForward)
    {
        // The previous tween is paused before a new one starts, so it stops changing the size.
        if (m_tween != null) m_tween.Pause();
        if (isForward)
        {
            initStart();
            m_tween = DOTween.To(v =>
            {
                m_rect.SetSizeWithCurrentAnchors(m_type, v);
                show();
            }, m_start, m_final, m_duration)
              .SetDelay(m_delay);
        }
        else
        {
            // The reverse direction snaps to m_final and then runs down to m_start with no delay.
            initFinal();
            m_tween = DOTween.To(v =>
            {
                m_rect.SetSizeWithCurrentAnchors(m_type, v);
                show();
            }, m_final, m_start, m_duration);
        }
        return m_tween;
    }
    private bool m_isAdd = true;
    /// <summary>
    /// Alternates +1 and −1 on local z, so after every second call z is back where it started;
    /// m_isAdd carries the parity between calls.
    /// </summary>
    private void show()
    {
        Vector3 pos = m_rect.localPosition;
        if (m_isAdd)
        {
            pos.z +=1;
        }
        else
        {
            pos.z -= 1;
        }
        m_rect.localPosition =pos;
        m_isAdd = !m_isAdd;
    }

    public void OnEnable()
    {
        if(m_auto)
        {
            init(true);
        }
    }
    public void OnDisable()
    {
        if (m_auto)
        {
            // Snapping back to the start size means the next auto enable starts from the collapsed
            // state.
            initStart();
        }
    }
}

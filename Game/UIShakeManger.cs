/*
 * Shakes m_obj's position with DOTween using the inspector values, then puts it back at local
 * zero. instance is whichever component ran Awake last, and it stays null until one has.
 */
using UnityEngine;
using DG.Tweening;

public class UIShakeManger : MonoBehaviour
{
    private static UIShakeManger s_instance;
    public static UIShakeManger instance
    {
        get
        {
            return s_instance;
        }
    }

    public GameObject m_obj;
    public float m_duration;
    public Vector3 m_strength;
    public int m_vibrato = 10;
    public float m_randomness = 90;
    
    void Awake()
    {
        s_instance = this;
    }

    public void ShakePanel()
    {
        Tweener t =m_obj.transform.DOShakePosition(m_duration, m_strength, m_vibrato, m_randomness);
        t.OnComplete(() =>
        {
            // The reset goes to Vector3.zero, not to the position before the shake, so any offset
            // m_obj had is lost.
            m_obj.transform.localPosition = Vector3.zero;
        });
    }
}

using UnityEngine;

/// <summary>
/// The purchase panel that shows an item before and after (PayTwiceAttribute, PayTwiceBtn). While it is
/// up, a model swinging to a new weapon plays the panel's weapon effect.
/// </summary>
public class PayTwiceInterfaceUI : MonoBehaviour
{
    public static PayTwiceInterfaceUI instance;

    public GameObject m_particleWeapon;

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        if (instance == this)
            instance = null;
    }

    public void PlayParticleWeapon()
    {
        CommonTools.PlayEffect(m_particleWeapon);
    }
}

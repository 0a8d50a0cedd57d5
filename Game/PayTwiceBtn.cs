/*
 * Switches a tab button between its normal and pressed objects: pressed shows only when m_tag
 * matches the category given to Init ("weapon", "wing" or "pet"). Any other category, including
 * golden skin, leaves both objects as they were.
 */
using UnityEngine;

public class PayTwiceBtn : MonoBehaviour
{
    public GameObject m_normalStatus;
    public GameObject m_pressStatus;

    public string m_tag;
    public void Init(PayPosCustom payPosCustom)
    {
        switch (payPosCustom)
        {
            case PayPosCustom.EquipmentID:
                m_normalStatus.SetActive(m_tag != "weapon");
                m_pressStatus.SetActive(m_tag == "weapon");
                break;
            case PayPosCustom.WingID:
                m_normalStatus.SetActive(m_tag != "wing");
                m_pressStatus.SetActive(m_tag == "wing");
                break;
            case PayPosCustom.PetID:
                m_normalStatus.SetActive(m_tag != "pet");
                m_pressStatus.SetActive(m_tag == "pet");
                break;
            default:
                break;
        }
    }
}

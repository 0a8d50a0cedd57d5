using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The blood bar of the enemy last hit (GameRunUI.m_enemyUI); when it dies its icon takes the enemy's
/// dead image. The bar goes when that enemy is gone.
/// </summary>
public class GameRunEnemyUI : MonoBehaviour
{
    public GameObject m_objectBar;
    public Slider m_sliderEnemyBlood;
    public Image m_imageIcon;

    GameObject m_enemy;

    public void ShowEnemy(int hp, int maxHp, string deadImgName, GameObject enemy)
    {
        m_enemy = enemy;
        m_objectBar.SetActive(true);
        m_sliderEnemyBlood.value = maxHp > 0 ? (float)hp / maxHp : 0;
        if (hp <= 0)
            GameHelper.SetSpriteCustom(m_imageIcon, deadImgName);
    }

    void Update()
    {
        if (m_objectBar.activeSelf && (m_enemy == null || !m_enemy.activeInHierarchy))
            m_objectBar.SetActive(false);
    }
}

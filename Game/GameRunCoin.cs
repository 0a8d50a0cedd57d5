using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picked-up coin's icon (its kind's sprite) flying on the in-run panel from where it was picked up to
/// the coin counter; there it is hidden and the counter's effect plays (GameRunTipsUI clears both lists).
/// </summary>
public class GameRunCoin : MonoBehaviour
{
    public Image m_image;
    public float m_time = 0.5f;

    public void init(TypeCollection type, Vector3 from, Vector3 to)
    {
        GameHelper.SetSpriteCustom(m_image, type.ToString());
        transform.position = from;
        transform.DOMove(to, m_time).OnComplete(() =>
        {
            GetComponentInParent<GameRunTipsUI>().ShowCoinEffect();
            gameObject.SetActive(false);
        });
    }
}

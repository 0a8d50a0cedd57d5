/*
 * Shows the player's HP on a slider and a "current/max" label, and sets the player icon. Both
 * methods rewind the optional tween.
 */
using UnityEngine;
using UnityEngine.UI;
using CommLib;
using DG.Tweening;

public class UIPlayerMsg : MonoBehaviour
{
    public Slider m_slider;
    public Text m_text;
    public Image m_imageIcon;
    public DOTweenAnimation m_tweenAnimation;

    public void initRole(string icon)
    {
        GameHelper.SetSpriteCustom(m_imageIcon, icon);
        if (m_tweenAnimation != null)
        {
            // Rewinding puts the tween back at its first frame without playing it.
            m_tweenAnimation.DORewind(); //动画回归第一个
        }
    }

    public void UpdatePlaeyrBlood(bool isShowTween)
    {
        if (m_tweenAnimation != null)
        {
            // Rewind then restart replays the tween from the start on every HP update.
            m_tweenAnimation.DORewind();
            m_tweenAnimation.DORestart();
        }
        //主角血量已经改了
        m_text.text = GameDataManager.getVali(G_DataType.G_MonkeyInfo_NowHp).ToString() + "/" + GameDataManager.getVali(G_DataType.G_MonkeyInfo_Attribute1);
        // maxValue is set before value because Slider clamps value to its range, so a value above
        // the old maximum would otherwise be cut.
        m_slider.maxValue = GameDataManager.getVali(G_DataType.G_MonkeyInfo_Attribute1);
        m_slider.value = GameDataManager.getVali(G_DataType.G_MonkeyInfo_NowHp);
    }
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// An effect of a UI object made with DOTweenAnimations (UITextAdd plays it on its children each
/// time its number changes): Init plays them again from the start.
/// </summary>
public class UIDotweenEffectBase : MonoBehaviour
{
    public virtual void Init()
    {
        foreach (DOTweenAnimation animation in GetComponents<DOTweenAnimation>())
            animation.DORestart();
    }
}

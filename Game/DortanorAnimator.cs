/*
 * Plays the named state on the given Animator layer at the given normalized time and logs an error
 * if no Animator is attached.
 */
using UnityEngine;

public class DortanorAnimator : MonoBehaviour
{
    [DortanorInspectorLabel("动画名称")]
    public string anim;
    [DortanorInspectorLabel("层级")]
    public int layer;

    [DortanorInspectorButton("播放", "PlayAnim")]
    [DortanorInspectorLabel("时间")]
    public float time = 0;
    void PlayAnim()
    {
        Animator animator = GetComponent<Animator>();
        if (animator == null)
        {
            DortanorLog.Error("找不到动画控制器");
            return;
        }
        animator.Play(anim, layer, time);
        // A zero-delta update applies the new pose at once without advancing time.
        animator.Update(0);
    }
}

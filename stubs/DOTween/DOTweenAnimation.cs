// Stand-in for DOTween Pro's DOTweenAnimation: the inspector-set tween of a panel, with its delay, duration and
// loops. What it animates is set in the scene asset, which is not here, so its tween only keeps the timing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float delay;
        public float duration = 1f;
        public int loops = 1;
        public Tween tween;

        Tween Made()
        {
            if (tween == null || !TweenDriver.live.Contains(tween))
            {
                tween = new Tweener(this, duration, from => e => { }) { delay = delay, loops = loops, autoKill = false, playing = false };
            }
            return tween;
        }

        public void DORestart() { Made().Restart(); }
        public void DORewind() { Made().Rewind(); }
        public void DOPause() { Made().playing = false; }
    }
}

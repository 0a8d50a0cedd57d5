/*
 * Spawns the particle prefab once, at particleTr's pose, when the animClip state's normalized time
 * passes createTime; OnEnable re-arms this, so each enabling allows one more spawn.
 */
using UnityEngine;

public class OnAnimationEnd : MonoBehaviour
{
    public AnimationClip animClip;
    public float createTime = 0.6f;

    public GameObject particle;
    Animation anim;
    public Transform particleTr;
    public bool isCreate = false;
    
    void OnEnable() {
        anim = GetComponent<Animation>();
        isCreate = false;
    }

    void Update() {
        if(particle != null) {
            if(!isCreate && anim[animClip.name].normalizedTime > createTime) {
                isCreate = true;
                Instantiate(particle, particleTr.position, particleTr.rotation);
            }
        }
    }
}

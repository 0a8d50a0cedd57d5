/*
 * Groups an effect's particle systems, animators and local position together.
 */
using UnityEngine;

public class EffectComponentInfo
{
    public ParticleSystem[] particles;
    public Animator[] animators;
    public Vector3 localPos;
}

using System;

/// <summary>
/// The camera's sideways pull while the player bounces off a pad (BounceCameraEffect.SetEffectData):
/// near and far limits, the speeds and accelerations in, out and back, and the delays on the way up
/// and down.
/// </summary>
[Serializable]
public class BounceCameraEffectData
{
    public float near;
    public float far;
    public float inSpeed;
    public float inAccelerate;
    public float outSpeed;
    public float outAccelerate;
    public float restoreSpeed;
    public float restoreAccelerate;
    public float upDelay;
    public float downDelay;
}

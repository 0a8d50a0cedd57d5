/// <summary>
/// When an obstacle's particle effect plays: on collision or when the player comes near. 无 (the
/// default) plays none by itself.
/// </summary>
public enum ParticleType
{
    无,
    碰撞触发,
    距离触发,
}

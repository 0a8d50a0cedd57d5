/// <summary>
/// A pendulum's swing: the angle (signed: its sign gives the first direction), speed and acceleration.
/// </summary>
public class TrapPendulumData : TrapDataBase
{
    public float angle;
    public float speed;
    public float accelerate;

    public override void Deserilize(TrapControl trapControl)
    {
        base.Deserilize(trapControl);
        angle = trapControl.angle;
        speed = trapControl.speed;
        accelerate = trapControl.accelerate;
    }
}

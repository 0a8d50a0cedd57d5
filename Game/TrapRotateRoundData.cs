/// <summary>
/// A rotating trap's speed in degrees a second.
/// </summary>
public class TrapRotateRoundData : TrapDataBase
{
    public float speed;

    public override void Deserilize(TrapControl trapControl)
    {
        base.Deserilize(trapControl);
        speed = trapControl.speed;
    }
}

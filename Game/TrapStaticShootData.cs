/// <summary>
/// A shooting trap's time between shots.
/// </summary>
public class TrapStaticShootData : TrapDataBase
{
    public float interval;

    public override void Deserilize(TrapControl trapControl)
    {
        base.Deserilize(trapControl);
        interval = trapControl.interval;
    }
}

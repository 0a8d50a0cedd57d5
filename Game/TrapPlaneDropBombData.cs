/// <summary>
/// A bombing plane's flight: speed, time in the air and the times (ascending) it drops its bombs.
/// </summary>
public class TrapPlaneDropBombData : TrapDataBase
{
    public float speed;
    public float totalTime;
    public float[] dropTimes;

    public override void Deserilize(TrapControl trapControl)
    {
        base.Deserilize(trapControl);
        speed = trapControl.speed;
        totalTime = trapControl.totalTime;
        dropTimes = trapControl.dropTimes ?? new float[0];
    }
}

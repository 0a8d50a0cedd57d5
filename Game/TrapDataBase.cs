/// <summary>
/// A trap's working settings, copied from the TrapControl that creates it (each kind reads its own).
/// </summary>
public abstract class TrapDataBase
{
    public int attack;

    public virtual void Deserilize(TrapControl trapControl)
    {
        attack = trapControl.attack;
    }
}

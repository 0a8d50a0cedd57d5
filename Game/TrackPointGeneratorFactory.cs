/// <summary>
/// Hands out the point generator of each TrackPointGeneratorType.
/// </summary>
public static class TrackPointGeneratorFactory
{
    static readonly TrackPointGenerator generator = new TrackPointGenerator();

    public static TrackPointGenerator GetGenerator(TrackPointGeneratorType type)
    {
        return generator;
    }
}

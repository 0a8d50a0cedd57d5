/// <summary>
/// The ways of laying a road's surface points (TrackPointGeneratorFactory).
/// </summary>
public enum TrackPointGeneratorType
{
    TRACK_GENERATOR_RANDOM_TEST,
}

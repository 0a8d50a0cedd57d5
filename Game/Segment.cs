/// <summary>
/// A level piece read from Resources/Segments: it hands out its track chunks in order and holds the
/// obstacle and decoration plans laid along them. Init(seed) restarts the walk with a seeded random.
/// </summary>
public abstract class Segment : IDataSerializable
{
	public readonly SegmentType type;

	/// <summary>
	/// The name of the level file it was read from.
	/// </summary>
	public string id;

	protected SeededRandom rnd;

	protected Segment(SegmentType type)
	{
		this.type = type;
	}

	public void Init(int seed)
	{
		rnd = new SeededRandom(seed);
		OnInit();
	}

	/// <summary>
	/// The base writes nothing: the class name written with the data tells the segment kind.
	/// </summary>
	public virtual void Serialize(DataSerializer dataSerializer) { }

	protected abstract void OnInit();

	public abstract bool HasNextChunk();

	public abstract TrackChunk GetNextChunk();

	public abstract ObstacleGroupData[] GetObstacles();

	public abstract BuildGroupData[] GetBuilds();

	/// <summary>
	/// The same seed gives the same values; value is in [0, 1).
	/// </summary>
	public class SeededRandom
	{
		readonly System.Random random;

		public SeededRandom(int seed)
		{
			random = new System.Random(seed);
		}

		public float value
		{
			get { return random.Next(1 << 24) / (float)(1 << 24); }
		}
	}
}

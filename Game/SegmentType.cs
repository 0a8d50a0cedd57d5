/// <summary>
/// The kinds of Segment; each subclass passes its own to the base constructor.
/// </summary>
public enum SegmentType
{
	Sequence,
}

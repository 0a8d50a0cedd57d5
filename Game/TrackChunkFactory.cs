/// <summary>
/// Named factory type for TrackChunk; all behavior comes from the generic base.
/// </summary>
public class TrackChunkFactory : DefaultDataSerializableFactory<TrackChunk> {

}

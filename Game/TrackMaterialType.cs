/// <summary>
/// The look of a track chunk; TrackMaterialFactory gives its settings.
/// </summary>
public enum TrackMaterialType
{
	Underworld,
}

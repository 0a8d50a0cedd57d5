/*
 * A type's settings object is made with default values on its first request and stored, so every
 * later request for that type gets the same object and sees any changes to it.
 */
using System.Collections.Generic;

/// <summary>
/// Hands out one TrackMaterial per TrackMaterialType.
/// </summary>
public class TrackMaterialFactory
{
	public static readonly TrackMaterialFactory Instance = new TrackMaterialFactory();

	readonly Dictionary<TrackMaterialType, TrackMaterial> materials = new Dictionary<TrackMaterialType, TrackMaterial>();

	public TrackMaterial GetMaterial(TrackMaterialType type)
	{
		TrackMaterial material;
		if (!materials.TryGetValue(type, out material))
			materials[type] = material = new TrackMaterial();
		return material;
	}
}

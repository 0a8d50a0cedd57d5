/// <summary>
/// Called by the AssetManager when the roads of the level are loaded.
/// </summary>
public delegate void OnAssetLoaded();

using UnityEngine;

/// <summary>
/// The model of one road chunk: a mesh over the surface points the generator lays along the chunk's
/// waypoints (the stand-in's meshes keep only their bounds), drawn with the given material if any; the
/// runner stands on it: it is on the Ground layer, with its collider, where the skills' ground test finds it.
/// </summary>
public class TrackChunkBehavior : MonoBehaviour
{
    public TrackChunk chunk;
    public Transform groundWave;
    public Camera groundWaveCamera;

    public void Init(TrackChunk chunk, TrackPointGenerator generator, Material material, GameObject model)
    {
        this.chunk = chunk;
        Bounds bounds = new Bounds(chunk.interpolatedWaypoints[0].position, Vector3.zero);
        foreach (TrackWaypoint waypoint in chunk.interpolatedWaypoints)
            foreach (Vector3 point in generator.GetPoints(waypoint, chunk.width))
                bounds.Encapsulate(point);
        Mesh mesh = new Mesh();
        mesh.bounds = bounds;
        model.AddComponent<MeshFilter>().sharedMesh = mesh;
        model.layer = LayerMask.NameToLayer("Ground");
        model.AddComponent<MeshCollider>().sharedMesh = mesh;
        MeshRenderer renderer = model.AddComponent<MeshRenderer>();
        if (material != null)
            renderer.sharedMaterial = material;
    }

    /// <summary>
    /// The underworld road's ground wave: an object under the chunk, seen by the given camera.
    /// </summary>
    public void AddGroundWave(Camera camera)
    {
        groundWaveCamera = camera;
        groundWave = new GameObject("GroundWave").transform;
        groundWave.SetParent(transform, false);
    }
}

using UnityEngine;

/// <summary>
/// Joins the meshes of its children (same-named single-material meshes grouped by
/// CombineRoadMeshMaterialUtils) into one mesh drawn with their material, before the run starts.
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    public Material material;

    /// <summary>
    /// Takes the children's shared material for the joined mesh.
    /// </summary>
    void GetChildMaterial()
    {
        material = GetComponentInChildren<MeshRenderer>().sharedMaterial;
    }

    void Start()
    {
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] parts = new CombineInstance[filters.Length];
        for (int i = 0; i < filters.Length; i++)
        {
            parts[i].mesh = filters[i].sharedMesh;
            parts[i].transform = transform.worldToLocalMatrix * filters[i].transform.localToWorldMatrix;
            filters[i].GetComponent<MeshRenderer>().enabled = false;
        }
        Mesh mesh = new Mesh();
        mesh.CombineMeshes(parts);
        gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
        gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
    }
}

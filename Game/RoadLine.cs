/*
 * Holds an ordered list of path point transforms and draws it in the Scene view, with an icon on
 * each point and a yellow line back to the one before. GetChilds fills the list from the children
 * of allPoints, ordered by the number after their ScenePoint__ prefix.
 */
using UnityEngine;

public class RoadLine : MonoBehaviour
{
    [HideInInspector]
    public GameObject allPoints;

    public ScenePoints ScenesPoint;
    [HideInInspector]
    public Collider[] boxCollider;

    Mesh mesh;
    Vector3[] vertices;

    int id;
    [HideInInspector]
    public Color[] colors;
    [HideInInspector]
    public Vector2[] uv;
    [HideInInspector]
    public Vector3[] nor;
    string nameID = "";

    void OnDrawGizmos()
    {
        ScenePoints sp = ScenesPoint;
        if (sp == null || sp.Points == null)
        {
            return;
        }
        for (int i = 0; i < sp.Points.Length; i++)
        {
            // Unassigned slots get no icon.
            if (sp.Points[i])
            {
                Gizmos.DrawIcon(sp.Points[i].position, "TargetPosition.png");
                if (i > 0)
                {
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(sp.Points[i].position, sp.Points[i - 1].position);
                }
            }
        }
    }

    void GetChilds()
    {
        if (ScenesPoint == null)
            ScenesPoint = new ScenePoints();
    
        // GetComponentsInChildren returns allPoints itself first, so it is skipped and the arrays
        // are one shorter.
        Transform[] arr = allPoints.GetComponentsInChildren<Transform>();
        string[] names = new string[arr.Length - 1];
        int[] ids = new int[arr.Length - 1];
        for (int i = 1; i < arr.Length; i++)
        {
            string n = arr[i].name;
            int id = 0;
            // Each child's slot is the count of children with a smaller number, e.g. names ending
            // in 3, 1, 2 get slots 2, 0, 1.
            for (int j = 1; j < arr.Length; j++)
            {
                if (CompareString(n, arr[j].name) > 0)
                {
                    id++;
                }
            }
            ids[i - 1] = id;
            HowinLog.Log("id:" + id);
        }

        Transform[] arrs = new Transform[arr.Length - 1];
        for (int i = 1; i < arr.Length; i++)
            arrs[ids[i - 1]] = arr[i];
        ScenesPoint.Points = arrs;
    }

    /// <summary>
    /// Returns 1 only when A's number is strictly greater, otherwise -1; each name needs an integer
    /// after the prefix or int.Parse throws.
    /// </summary>
    int CompareString(string strA, string strB)
    {
        if (int.Parse(strA.Substring("ScenePoint__".Length)) > int.Parse(strB.Substring("ScenePoint__".Length)))
            return 1;
        else
            return -1;
    }
}

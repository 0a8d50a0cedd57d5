using UnityEngine;

/// <summary>
/// The obstacle plans and decoration plans of a road (made by RoadModelConfig): one of each is shown
/// while the road is in use, by its 1-based id (0 shows none); the shown decoration plan places its
/// buildings from SpawnManager's pool and gives them back when the road is left.
/// </summary>
public class Obstacles : MonoBehaviour
{
    public GameObject[] obstacle;
    public GameObject[] build;

    public void SetObstacleID(int obstacleID, int buildId)
    {
        Show(obstacle, obstacleID);
        Show(build, buildId);
        if (buildId > 0 && buildId <= build.Length)
        {
            BuildGroup group = build[buildId - 1].GetComponent<BuildGroup>();
            group.Init();
            group.ShowBuild();
        }
    }

    /// <summary>
    /// The road is left: its plans are hidden (the buildings back to the pool) and the road goes back to the pool.
    /// </summary>
    public void OnDisableObstacle()
    {
        foreach (GameObject plan in build)
            if (plan.activeSelf) plan.GetComponent<BuildGroup>().DestroyBuild();
        Show(obstacle, 0);
        Show(build, 0);
        AssetManager.instance.addObject(gameObject, true);
    }

    /// <summary>
    /// The road and the plans shown on it, for the debug label.
    /// </summary>
    public string GetObstacleName()
    {
        string label = name;
        foreach (GameObject plan in obstacle)
            if (plan != null && plan.activeSelf) label += " " + plan.name;
        foreach (GameObject plan in build)
            if (plan != null && plan.activeSelf) label += " " + plan.name;
        return label;
    }

    static void Show(GameObject[] plans, int id)
    {
        if (plans == null)
            return;
        for (int i = 0; i < plans.Length; i++)
            if (plans[i] != null)
                plans[i].SetActive(i == id - 1);
    }
}

/*
 * Turns the segment data of a child SegmentGeneratorEditorBehavior into a road model, either on
 * Start or from the context menu, and can undo this in the editor. CreateRoadModel rebuilds a
 * "model" child that copies the generator's local transform. It then destroys the generator object
 * in play mode or hides it in edit mode. DeleteRoadMode removes the generated components and the
 * model and shows the generator again. isCreated keeps the build from running twice.
 */
using UnityEngine;
/// <summary>
/// 赛道数据--RoadSystem转模型工具
/// </summary>
public class RoadModelGenerator : MonoBehaviour
{
    /// <summary>
    /// Set before the generator lookup, so later calls return early even when no generator was
    /// found.
    /// </summary>
    [HideInInspector]
    public bool isCreated = false;
    /// <summary>
    /// Cached so DeleteRoadMode can show the generator again.
    /// </summary>
    SegmentGeneratorEditorBehavior behavior;

    void Start()
    {
        CreateRoadModel();
    }

    [ContextMenu("CreateRoadModel")]
	public void CreateRoadModel()
	{
        if (isCreated) return;
        isCreated = true;
        behavior = GetComponentInChildren<SegmentGeneratorEditorBehavior>();
        if (behavior != null)
        {
            Transform model = transform.Find("model");
            if (model)
            {
            	// The old model is removed first so repeated builds do not stack models.
            	DestroyImmediate(model.gameObject);
            }
            model = new GameObject("model").transform;
            model.parent = transform;
            model.localPosition = behavior.transform.localPosition;
            model.localRotation = behavior.transform.localRotation;
            model.localScale = behavior.transform.localScale;

		    RoadModelConfig.CreateChunkFromSegmentGenerator(behavior.segmentGenerator, transform, model);

            // In play mode the generator is destroyed; in edit mode it stays inactive so
            // DeleteRoadMode can restore it.
            if (Application.isPlaying)
                GameObject.DestroyImmediate(behavior.gameObject);
            else
                behavior.gameObject.SetActive(false);
        }
    }

    [ContextMenu("DeleteRoadMode")]
    public void DeleteRoadMode()
    {
        // behavior is assigned only by CreateRoadModel, so this needs an earlier build on the same
        // instance.
        if (Application.isPlaying || behavior == null) return;

        isCreated = false;
        //delete obstacle and build GameObjects
        Obstacles obs = GetComponent<Obstacles>();
        int i;
        if (obs != null)
        {
            if (obs.obstacle != null)
            {
                for (i = 0; i < obs.obstacle.Length; i++)
                {
                    if (obs.obstacle[i] != null)
                    {
                        DestroyImmediate(obs.obstacle[i]);
                    }
                }
                // The arrays are cleared after their entries are destroyed.
                obs.obstacle = null;
            }
            if (obs.build != null)
            {
                for (i = 0; i < obs.build.Length; i++)
                {
                    if (obs.build[i] != null)
                    {
                        DestroyImmediate(obs.build[i]);
                    }
                }
                obs.build = null;
            }
            DestroyImmediate(obs);
        }
        Ground gd = GetComponent<Ground>();
        if (gd != null)
        {
            DestroyImmediate(gd);
        }

        // The Spline component is removed along with the other generated components.
        Spline sp = GetComponent<Spline>();
        if (sp != null)
            DestroyImmediate(sp);
        if (transform.Find("model"))
            DestroyImmediate(transform.Find("model").gameObject);

        //show SegmentGenerator
        behavior.gameObject.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Holds the level segment a road is built from (RoadModelGenerator turns it into the road's model).
/// </summary>
public class SegmentGeneratorEditorBehavior : MonoBehaviour
{
    public Segment segmentGenerator;
}

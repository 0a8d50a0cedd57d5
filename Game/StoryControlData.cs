using UnityEngine;

/// <summary>
/// A StoryControl in the level data: its pose, trigger box (center, size) and the story it shows.
/// </summary>
public class StoryControlData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public Vector3 center;

    [DataSerializable]
    public Vector3 size;

    [DataSerializable]
    public int storyID;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("center", ref center);
        dataSerializer.Serialize("size", ref size);
        dataSerializer.Serialize("storyID", ref storyID);
    }
}

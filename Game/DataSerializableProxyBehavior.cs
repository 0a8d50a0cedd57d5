using UnityEngine;

/// <summary>
/// Keeps a level record on an object, for the tools that copy an object to its record and back
/// (BuildGroup with its BuildGroupData).
/// </summary>
public class DataSerializableProxyBehavior : MonoBehaviour
{
    public IDataSerializable data;

    public IDataSerializable GetDataSerializable()
    {
        return data;
    }
}

/*
 * Holds a camera setup for an obstacle: a local transform, two integer ids, arrays of node
 * positions, times, delays and rotations, a center and size pair, and an isReturnStart flag.
 * Serialize passes each field by ref under its own name. The arrays contain only floats or
 * vectors, so none of them needs a factory.
 */
using UnityEngine;

public class ObstacleCameraData : IDataSerializable {
	#region public serialzable
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int fildID;

	[DataSerializable]
	public int enemyContainerID;

	[DataSerializable]
	public float[] time;

	[DataSerializable]
	public float[] delay;

    /// <summary>
    /// The initializer gives a new instance true; the field is declared mid-class but serialized
    /// last.
    /// </summary>
    [DataSerializable]
    public bool isReturnStart = true;

	[DataSerializable]
	public Vector3[] nodesLocalPosition;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	[DataSerializable]
	public Vector3[] rotate;

	#endregion
	#region IDataSerializable implementation
	
	public void Serialize (DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("fildID", ref fildID);
		dataSerializer.Serialize("enemyContainerID", ref enemyContainerID);
		dataSerializer.Serialize("nodesLocalPosition", ref nodesLocalPosition);
		dataSerializer.Serialize("time", ref time);
		dataSerializer.Serialize("delay", ref delay);
		dataSerializer.Serialize("center", ref center);
		dataSerializer.Serialize("size", ref size);
		dataSerializer.Serialize("rotate", ref rotate);
        dataSerializer.Serialize("isReturnStart", ref isReturnStart);
	}
	
	#endregion
}

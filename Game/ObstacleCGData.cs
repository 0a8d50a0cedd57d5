/*
 * Holds the placement of one obstacle CG. It keeps a local transform, an integer fildId, a center
 * and size pair, and a second transform whose fields carry a Boss suffix. Serialize hands all nine
 * fields by ref to the DataSerializer under their own names.
 */
using UnityEngine;

public class ObstacleCGData : IDataSerializable {

	#region public serialzable
	[DataSerializable]
	public Vector3 localPosition;
	
	[DataSerializable]
	public Quaternion localRotation;
	
	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int fildId;
	
	[DataSerializable]
	public Vector3 center;
	
	[DataSerializable]
	public Vector3 size;

	/// <summary>
	/// The Boss transform is stored separately from the first one, and nothing in this class ties
	/// the two together.
	/// </summary>
	[DataSerializable]
	public Vector3 localPositionBoss;
	
	[DataSerializable]
	public Quaternion localRotationBoss;
	
	[DataSerializable]
	public Vector3 localScaleBoss;

	#endregion
		
	#region IDataSerializable implementation
	
	public void Serialize (DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("fildId", ref fildId);
		dataSerializer.Serialize("center", ref center);
		dataSerializer.Serialize("size", ref size);
		dataSerializer.Serialize("localPositionBoss", ref localPositionBoss);
		dataSerializer.Serialize("localRotationBoss", ref localRotationBoss);
		dataSerializer.Serialize("localScaleBoss", ref localScaleBoss);
	}
	
	#endregion
}

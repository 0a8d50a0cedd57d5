/*
 * Describes one enemy group. It holds a local transform, an integer containerID, a float interval
 * and the array of enemies in the group, and exchanges all of them with a DataSerializer through
 * Serialize.
 */
using UnityEngine;

public class EnemyContainerData : IDataSerializable
{


	#region public serialzable
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int containerID;
	
	[DataSerializable]
    public float interval;
	
	[DataSerializable]
	public EnemyControlData[] enemys;
	#endregion
	
	#region IDataSerializable implementation
	
	public void Serialize (DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("containerID", ref containerID);
        dataSerializer.Serialize("interval", ref interval);
		// enemys holds objects rather than plain values, so the serializer is given the
		// EnemyControlData factory to build each element.
		dataSerializer.Serialize("enemys", ref enemys, DefaultDataSerializableFactory<EnemyControlData>.Instance);
	}
		
	#endregion
}

/*
 * Holds one prop drop entry: a prop id, an amount and a float rate, serialized under keys equal to
 * the field names.
 */
using UnityEngine;
using System;

/// <summary>
/// Marked [Serializable] so Unity's serializer can store it as well.
/// </summary>
[Serializable]
public class EnemyLostPropData : IDataSerializable {


	#region public serialzable
	[DataSerializable]
	public int propID;

	[DataSerializable]
	public int num;

	[DataSerializable]
	public float rate;
	#endregion
	
	#region IDataSerializable implementation
	
	public void Serialize (DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("propID", ref propID);
		dataSerializer.Serialize("num", ref num);
		dataSerializer.Serialize("rate", ref rate);
	}
	
	#endregion
}

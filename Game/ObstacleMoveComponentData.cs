using UnityEngine;

/// <summary>
/// The saved settings of an ObstacleMoveComponent on an enemy (made by ObstacleMoveComponentFactory):
/// how it moves, its path points, the straight move's speed and the curve's time.
/// </summary>
public class ObstacleMoveComponentData : IDataSerializable
{
	[DataSerializable]
	public ObstacleMoveType moveType;

	[DataSerializable]
	public Vector3[] points;

	[DataSerializable]
	public float speed;

	[DataSerializable]
	public float time;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("moveType", ref moveType);
		dataSerializer.Serialize("points", ref points);
		dataSerializer.Serialize("speed", ref speed);
		dataSerializer.Serialize("time", ref time);
	}
}

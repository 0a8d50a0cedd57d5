/*
 * Describes one enemy field. It holds a transform, start and end poses, left and right boss poses
 * with an isBossRange flag, a count-limit flag, the enemy waves and an optional protected NPC
 * setup. Serialize passes each field by ref under a key of the same name, and supplies factories
 * for the wave array and the NPC object.
 */
using UnityEngine;

public class EnemyFieldData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 startPos;

	[DataSerializable]
	public Quaternion startRot;

	[DataSerializable]
	public Vector3 endPos;

	[DataSerializable]
	public Quaternion endRot;

	[DataSerializable]
	public bool isBossRange;

	/// <summary>
	/// One attribute covers both declarators here, but each position and each rotation gets its own
	/// key in Serialize.
	/// </summary>
	[DataSerializable]
	public Vector3 bossLeftPos, bossRightPos;

	[DataSerializable]
	public Quaternion bossLeftRot, bossRightRot;

    /// <summary>
    /// The initializer makes a newly constructed instance start with true rather than the bool
    /// default of false.
    /// </summary>
    [DataSerializable]
    public bool isLimitCount = true;

	[DataSerializable]
	public EnemyContainerData[] enemyWaves;

	[DataSerializable]
	public ProtectedNpcControlData protectedNpcControl;

	#region IDataSerializable implementation

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("startPos", ref startPos);
        dataSerializer.Serialize("startRot", ref startRot);
        dataSerializer.Serialize("endPos", ref endPos);
        dataSerializer.Serialize("endRot", ref endRot);
        dataSerializer.Serialize("isBossRange", ref isBossRange);
        dataSerializer.Serialize("bossLeftPos", ref bossLeftPos);
        dataSerializer.Serialize("bossLeftRot", ref bossLeftRot);
        dataSerializer.Serialize("bossRightPos", ref bossRightPos);
        dataSerializer.Serialize("bossRightRot", ref bossRightRot);
        dataSerializer.Serialize("isLimitCount", ref isLimitCount);
		dataSerializer.Serialize("enemyWaves", ref enemyWaves, DefaultDataSerializableFactory<EnemyContainerData>.Instance);
		dataSerializer.Serialize("protectedNpcControl", ref protectedNpcControl, DefaultDataSerializableFactory<ProtectedNpcControlData>.Instance);
	}

	#endregion
}

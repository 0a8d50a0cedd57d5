/*
 * Holds the saved data of one obstacle plan, one array per kind of object.
 * ObstacleGroup.CreateObstacleGroup reads it and makes one object under the plan for each array
 * entry, treating a missing array as empty.
 */
using UnityEngine;

/// <summary>
/// One obstacle plan of a segment: the enemy fields laid along it, its obstacles, obstacle containers and traps, and the
/// cameras, cut scenes, stories, train-mode triggers, road cameras and camera records set along it.
/// </summary>
public class ObstacleGroupData : IDataSerializable
{
	[DataSerializable(factory = typeof(EnemyFieldFactory))]
	public EnemyFieldData[] enemyFields;

	/// <summary>
	/// Each entry's triggerPosition and triggerSize become a trigger box with no rotation and unit
	/// scale when the plan is built.
	/// </summary>
	[DataSerializable]
	public ObstacleComponentFieldInfoData[] obstacleInfoList;

	/// <summary>
	/// Each entry becomes a container that also gets a BoxCollider.
	/// </summary>
	[DataSerializable]
	public ObstacleContainerFieldInfoData[] obstacleContainerList;

	/// <summary>
	/// Array order gives the built objects' names: the third entry of trapControls becomes
	/// TrapControl3.
	/// </summary>
	[DataSerializable]
	public TrapControlData[] trapControls;

	[DataSerializable]
	public ObstacleCameraData[] obstacleCameras;

	[DataSerializable]
	public ObstacleCGData[] obstacleCGs;

	[DataSerializable]
	public StoryControlData[] storyControls;

	[DataSerializable]
	public TrainModeTriggerData[] trainModeTriggers;

	[DataSerializable]
	public RoadIndependentCameraData[] independentCameras;

	[DataSerializable]
	public CameraParameterRecorderData[] cameraParmRecords;

	/// <summary>
	/// Every array goes under a key equal to its field name and is handed the default factory of
	/// its own element type.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("enemyFields", ref enemyFields, DefaultDataSerializableFactory<EnemyFieldData>.Instance);
		dataSerializer.Serialize("obstacleInfoList", ref obstacleInfoList, DefaultDataSerializableFactory<ObstacleComponentFieldInfoData>.Instance);
		dataSerializer.Serialize("obstacleContainerList", ref obstacleContainerList, DefaultDataSerializableFactory<ObstacleContainerFieldInfoData>.Instance);
		dataSerializer.Serialize("trapControls", ref trapControls, DefaultDataSerializableFactory<TrapControlData>.Instance);
		dataSerializer.Serialize("obstacleCameras", ref obstacleCameras, DefaultDataSerializableFactory<ObstacleCameraData>.Instance);
		dataSerializer.Serialize("obstacleCGs", ref obstacleCGs, DefaultDataSerializableFactory<ObstacleCGData>.Instance);
		dataSerializer.Serialize("storyControls", ref storyControls, DefaultDataSerializableFactory<StoryControlData>.Instance);
		dataSerializer.Serialize("trainModeTriggers", ref trainModeTriggers, DefaultDataSerializableFactory<TrainModeTriggerData>.Instance);
		dataSerializer.Serialize("independentCameras", ref independentCameras, DefaultDataSerializableFactory<RoadIndependentCameraData>.Instance);
		dataSerializer.Serialize("cameraParmRecords", ref cameraParmRecords, DefaultDataSerializableFactory<CameraParameterRecorderData>.Instance);
	}
}

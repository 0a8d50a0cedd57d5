using UnityEngine;

/// <summary>
/// Named factory type for ObstacleGroupData; all behavior comes from the generic base.
/// </summary>
public class ObstacleGroupFactory : DefaultDataSerializableFactory<ObstacleGroupData> {

}

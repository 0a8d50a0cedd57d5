using UnityEngine;

/// <summary>
/// Named factory type for BuildGroupData; all behavior comes from the generic base.
/// </summary>
public class BuildGroupFactory : DefaultDataSerializableFactory<BuildGroupData> {

}

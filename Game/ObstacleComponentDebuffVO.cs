using System;

/// <summary>
/// The bounce debuff settings of an ObstacleComponent, copied with it into its saved info; the code
/// reads none of them.
/// </summary>
[Serializable]
public class ObstacleComponentDebuffVO
{
    public void SetData(ObstacleComponentDebuffVO data) { }
}

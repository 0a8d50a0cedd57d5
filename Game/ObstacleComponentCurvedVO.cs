using System;

/// <summary>
/// The curved-obstacle settings of an ObstacleComponent, copied with it into its saved info; the code
/// reads none of them.
/// </summary>
[Serializable]
public class ObstacleComponentCurvedVO
{
    public void SetData(ObstacleComponentCurvedVO data) { }
}

/// <summary>
/// Whether an obstacle changes the camera (through its CameraParameterRecorder, restored by
/// itself). 无 (the default) leaves the camera alone.
/// </summary>
public enum CameraParamType
{
    无,
    替换相机参数加自动恢复,
}

/// <summary>
/// The channel (store or carrier) the build is made for. None is a build for no particular
/// channel, as this one is.
/// </summary>
public enum GameChannel
{
    None,
    N3G_AWXY_HUAWEI,
}

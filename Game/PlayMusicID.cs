/// <summary>
/// The interface sounds played by id (ModelLevelUIController.ModelLevelImpl.PlayMusic); each plays
/// the clip named after it.
/// </summary>
public enum PlayMusicID
{
    ButtonOK,
    ButtonBack,
    获得奖励,
}

/// <summary>
/// The bridge between the menus and the game: it holds the game's UIInterface (set by the game's
/// start, ProjectControl and GameControl) that the menus ask, shows the preview scenes through it,
/// and shows a run's result at its end. Without an interface set there is no preview.
/// </summary>
public class LTUIInterface
{
    private static LTUIInterface s_instance;

    public static LTUIInterface instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new LTUIInterface();
            return s_instance;
        }
    }

    public UIInterface mInf;

    public void SetUIInterface(UIInterface inf)
    {
        mInf = inf;
    }

    /// <summary>
    /// The run is over (isSuccess: the level was cleared): its result is reckoned (a win keeps the
    /// coins picked up in the run) and the result screen shows; a loss's page log is sent here, a
    /// win's by the result screen.
    /// </summary>
    public void ShowTipUI(bool isSuccess)
    {
        int score = GameDataManager.getVali(G_DataType.BASIC_SCORE, false);
        if (isSuccess)
            mInf.addCoin(mInf.getSingleRoundCoin());
        UIGameResult.Show(ModelLevelManager.instance.gameOverAndGetReward(score, isSuccess, true), isSuccess);
        if (!isSuccess)
            ModelLevelUIController.ModelLevelImpl.SendGameOverLog(isSuccess);
    }

    public void PreviewScenes_Show(bool isShow)
    {
        if (mInf != null)
            mInf.PreviewScenes_Show(isShow);
    }

    public void PreviewScenes_playWeapon()
    {
        if (mInf != null)
            mInf.PreviewScenes_playWeapon();
    }
}

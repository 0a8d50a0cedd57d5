/// <summary>
/// The device's start-up steps (entering the game, loading, starting a run), each sent as a page
/// log through the publisher SDK's log sender.
/// </summary>
public class DevieceLogManager
{
    private static DevieceLogManager _instance;

    public static DevieceLogManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new DevieceLogManager();
            return _instance;
        }
    }

    public void SendEnterGameStep() { SendStep("进入游戏"); }

    public void SendLoadingStart() { SendStep("开始加载"); }

    public void SendLoadingFinish() { SendStep("加载完成"); }

    public void SendStartGameStep() { SendStep("开始游戏"); }

    void SendStep(string step)
    {
        AldeniaManager.instance.logSender.SendPageLog(true, "设备步骤", step, "");
    }
}

using UnityEngine;
using UILib;


[RequireComponent(typeof(AldeniaSDK), typeof(LogSender))]
public class AldeniaManager : MonoBehaviour
{
    public AldeniaSDK aldeniaSDK;
    public static AldeniaManager instance;
    public LogSender logSender;
    public UIInf mUIInf;

    public bool isLandscape = false;

    private void Awake()
    {
        instance = this;

        PaymentManager.onResult = loadPayLoadResult;
    }

    private void loadPayLoadResult()
    {
        InitAldeniaManager(new EmptyGameDataInf());
#if UNITY_EDITOR
        print("J11_Initialized success");
#endif
    }

    public void InitAldeniaManager(UIInf inf)
    {
        if (mUIInf == null)
        {
            mUIInf = inf;
        }

        DontDestroyOnLoad(this.gameObject);

        logSender = GetComponent<LogSender>();
        aldeniaSDK = GetComponent<AldeniaSDK>();
        aldeniaSDK.initSDK();

        logSender.Initialize();
    }

    public void RegisterUIInf(UIInf inf)
    {
        mUIInf = inf;
    }
}

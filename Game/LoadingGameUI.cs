/*
 * Fakes a loading bar, then loads scene build index 1 asynchronously and opens the panels that
 * follow loading. Update raises progress by 0.5 per second up to 0.99 and pushes it to the slider,
 * the percent text and GameModelHelper.m_Progress. The loadScene coroutine waits until progress
 * passes 0.9, about 1.8 seconds, before it starts the real load. When the load completes,
 * OnGameLoaded shows the follow-up panels and the object destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingGameUI : MonoBehaviour
{
    public float delay = 1f;
    /// <summary>
    /// 加载进度条
    /// </summary>
    public Slider slider;    
    public Text m_percent;
    public string m_percentStr;
    AsyncOperation async;
    private float progress = 0f;

    private void Awake()
    {
        DortanorLog.Log("LoadingGameUI Awake");
    }
    void Start()
    {
        slider.value = 0;
        progress = 0;
        DortanorLog.Log("dev--LoadingGameUI   start");
        DevieceLogManager.instance.SendEnterGameStep();
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        DortanorLog.Log("============loadScene======");
        DevieceLogManager.instance.SendLoadingStart();
        yield return 1;
        // The loop can only end because Update caps progress at 0.99, which is above 0.9; a cap at
        // or below 0.9 would leave the coroutine waiting forever.
        while (progress <= 0.9f)
        {
            yield return 1;            
        }

        async = Application.LoadLevelAsync(1);
        yield return async;

        OnGameLoaded();
        Destroy(this.gameObject);
    }
    void OnGameLoaded()
    {
        DevieceLogManager.instance.SendLoadingFinish();

        SelectModelUI.Show();
        if (!GameHelper.IsIOS)
        {
            // 不是IOS，弹出网络设置
            UINetworkLink.Show();
        }
        PackagePushManage.Show(TypePos.loading到封面);
        LTUIInterface.instance.PreviewScenes_Show(false);
        if(PaymentManager.instance.paymentSdk.isCUCard()|| AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            CUUserPanel.Show();
        }
    }
    void Update()
    {
        // 用曲线的方式假装load进度
        if (progress < 0.99f)
        {
            // Example: at 60 fps each frame adds about 0.0083, so 0.9 is passed after roughly 108
            // frames.
            progress += Time.deltaTime * 0.5f;
            if (progress > 0.99)
                progress = 0.99f;
        }
        GameModelHelper.m_Progress = progress;
        SetProgress(progress);        
    }
    public void SetProgress(float p)
    {
        // The text rounds to two decimals and scales to a percent, so 0.456 shows as 46; since
        // progress stops at 0.99, the bar never displays 100.
        slider.value = p;
        // 这个是个字符串，只显示整数，四舍五入取整
        m_percent.text = string.Format(m_percentStr, Convert.ToInt32(Math.Round(p, 2) * 100));
    }
}

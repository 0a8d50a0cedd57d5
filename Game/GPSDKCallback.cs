/*
 * Answers the SDK's callbacks: several only log their arguments with Debug.LogError, the data
 * queries return fixed values, and ShowTips also shows the tip as an alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class GPSDKCallback : SDKCallback
{
    public void OnGotServerData(string data,List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }
    /*平台需要多套UI风格的时候,
	 传过来对应的风格ID*/
    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
    }
    /*用于获取特定数据,如果游戏里面的所有数据都能通过该接口拿
	到的话,就是不需要实现GetGameLevel,GetMaxScore,OnGotServerData等接口了*/
    public string GetUserData()
    {
        /*这个是测试用的数据,用来测试平台和C#交换数据是否正常*/
        string score = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";

        // Five comma-separated entries, each three numbers joined by underscores.
        return score;
    }
    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:"+count);
    }
    public int GetGameLevel(bool isMax)
    {
        // Returns 1 whether isMax is true or false.
        return 1;
    }
    public int GetMaxScore()
    {
        return 111;
    }
    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):"+data);
    }

    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
        // The log call comes first, so the tip is recorded even if this alert throws.
        UIManager.instance.showAlertTip(tip);
    }
}

/** INFO:
 * 文件名：LoginPlayerInfoPanel.cs
 * 文件描述：PK模式下的个人头像和昵称界面
 */

using UnityEngine;
using UnityEngine.UI;

public class LoginPlayerInfoPanel : IptvPanel
{
    #region --------字段--------

    public const string c_name = "LoginPlayerInfoPanel";
    /// <summary>
    /// Set in Awake; Show calls Init through it right after ShowPanelPoor, so it stays null until
    /// some instance's Awake has run.
    /// </summary>
    public static LoginPlayerInfoPanel s_instance;
    // 昵称输入
    public InputField nickNameInputField;
    // icon一共五个，的索引
    private string iconIndex;
    private string playerNickName;
    public GameObject sensitivePanel;
    #endregion

    #region --------属性--------
    public string IconIndex
    {
        get { return iconIndex; }
        set { iconIndex = value; }
    }

    public string PlayerNickName
    {
        get { return playerNickName; }
        set { playerNickName = value; }
    }
    #endregion

    /// <summary>
    /// 默认走Awake
    /// </summary>
    void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// 调外部的Show的方法
    /// </summary>
    public static void Show()
    {
        // 显示
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        //默认给json添加头像
        ChallengeManager.PlayerIconName = ("game_head1");
        // Init fills the nickname box with the SDK user id as a default, and the player can edit
        // it.
        s_instance.Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // 初始化输入的昵称
        nickNameInputField.text = AldeniaManager.instance.aldeniaSDK.getUid();
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    public void OnComfirmClick()
    {
        // This log is sent on every press, before validation, so it also records attempts that
        // fail; the "确定进入" entry is sent only after the SDK accepts the name.
        AldeniaManager.instance.logSender.SendPageLog(false, "选择头像界面", "确认按钮", "未确定进入");

        // An empty or null name is rejected first, then one longer than 9 characters; for example,
        // a 10-character name shows the over-limit tip and returns without saving anything.
        if (string.IsNullOrEmpty(nickNameInputField.text))
        {
            UIManager.instance.showAlertTip("昵称不能为空!");
            return;
        }
        else if (nickNameInputField.text.Length > 9)
        {
            UIManager.instance.showAlertTip("您输入的字数超过9个，请重新输入!");
            return;
        }
        // In the Windows editor the SDK call is skipped and the registration state is written
        // directly; both branches set the same ChallengeManager fields and then close this panel
        // and open PKGameMainPanel.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ChallengeManager.NickName = nickNameInputField.text;
            ChallengeManager.IsRegistered = true;
            ChallengeManager.CurrentBoxNum = 1;
            ChallengeManager.PlayerPoint = 0;
            // The rank is derived from the points just set to 0, so PlayerPoint must be assigned
            // before this line; HighPoint and UserHighestRank follow the same order.
            ChallengeManager.UserRank = RankLogic.instance.GetRankByScore(ChallengeManager.PlayerPoint);
            ChallengeManager.HighPoint = 0;
            ChallengeManager.UserHighestRank = RankLogic.instance.GetRankByScore(ChallengeManager.HighPoint);
            Close();
            PKGameMainPanel.Show(true, ChallengeManager.SelectRoleIndex);
        }
        else
        {
            // 调aldeniasdk的客户端更新昵称接口
            AldeniaSDK sdk = AldeniaManager.instance.aldeniaSDK;
            sdk.UpdateNickName(nickNameInputField.text, "", ((bool isOK) =>
            {
                // When isOK is false nothing happens: no alert is shown and the panel stays open,
                // so the player can press confirm again.
                if (isOK)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "选择头像界面", "确认按钮", "确定进入");
                    ChallengeManager.NickName = nickNameInputField.text;
                    ChallengeManager.IsRegistered = true;
                    ChallengeManager.CurrentBoxNum = 1;
                    ChallengeManager.PlayerPoint = 0;
                    ChallengeManager.UserRank = RankLogic.instance.GetRankByScore(ChallengeManager.PlayerPoint);
                    ChallengeManager.HighPoint = 0;
                    ChallengeManager.UserHighestRank = RankLogic.instance.GetRankByScore(ChallengeManager.HighPoint);
                    Close();
                    PKGameMainPanel.Show(true, ChallengeManager.SelectRoleIndex);
                }
            }));
        }
    }

    /// <summary>
    /// A cancel request goes through OnClose to OnCancelClick, so it behaves like the cancel
    /// button, including its log and the UIMain.Show call.
    /// </summary>
    public override void Cancel()
    {
        OnClose();
    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    public void OnCancelClick()
    {
        // The cancel path returns to the main UI, while a successful confirm goes on to
        // PKGameMainPanel instead.
        AldeniaManager.instance.logSender.SendPageLog(false, "选择头像界面", "取消按钮", "");

        // 隐藏
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        //设置背景音乐
        UIMain.Show(false, true, 0, true);
    }


    #region --------公有方法--------

    /// <summary>
    /// 关闭页面
    /// </summary>
    public void OnClose()
    {
        OnCancelClick();
    }
    /// <summary>
    /// 关闭页面，带回调
    /// </summary>
    /// <param name="callBack">回掉接口</param>
    /// <param name="isStopBroadCast">是否关闭广播，目的是有些页面需要一个缓冲时间加载，所以先隐藏广播页面，如果直接关闭，会显示下一个页面</param>
    private void Close(CallBack_Void callBack, bool isStopBroadCast = false)
    {
        UIManager.instance.HidePanel(c_name, false);
        // The callback runs only after the panel has been hidden; a null callback simply skips
        // this step.
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Used by both confirm branches; it hides the panel without a callback.
    /// </summary>
    private void Close()
    {
        UIManager.instance.HidePanel(c_name, false);
    }

    #endregion
}

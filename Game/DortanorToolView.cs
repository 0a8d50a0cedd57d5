/*
 * Draws an on-screen IMGUI debug panel whose toolbar switches between a log viewer, time-scale
 * buttons and an FPS component toggle. Show creates a host GameObject when no instance exists, and
 * Awake registers it as the static instance and sizes buttons from the screen. OnGUI draws the
 * page selected by type, while static Log forwards text to the instance, which filters it by the
 * search box and keeps a trimmed log string.
 */
using UnityEngine;
using System.Text;

internal enum ToolViewType
{
    TOOL,
    LOG,
    TIME_SCALE,
    FPS,
}

public class DortanorToolView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Show and Log check it, so Show creates a panel only when none exists and logs
    /// are dropped until one does.
    /// </summary>
    static DortanorToolView instance;

    int fontSize = 28;
    int btnW, btnH;
    GUILayoutOption btnWOpt, btnHOpt;
    ToolViewType type;
    public static void Show()
    {
        if (instance == null)
        {
            new GameObject("DortanorLogView").AddComponent<DortanorToolView>();
        }
    }

    private void Awake()
    {
        instance = this;	

        // Landscape uses width/16 by height/8, so 1920x1080 gives 120x135 buttons; portrait swaps
        // the divisors.
        if(Screen.width > Screen.height)
        {
            btnW = Screen.width / 16;
            btnH = Screen.height / 8;
        }
        else
        {
            btnW = Screen.width / 8;
            btnH = Screen.height / 16;
        }

        btnWOpt = GUILayout.Width(btnW);
        btnHOpt = GUILayout.Height(btnH);
        type = ToolViewType.TOOL;
        fontSize = Application.isEditor ? 16 : 28;
    }

    private void OnGUI()
    {
        switch(type)
        {
            case ToolViewType.TOOL: DrawTool(); break;
            case ToolViewType.LOG: DrawLog(); break;
            case ToolViewType.TIME_SCALE: DrawTime(); break;
            case ToolViewType.FPS: DrawFPS(); break;
        }
    }

    /// <summary>
    /// Built lazily inside OnGUI because GUI.skin can only be used during GUI calls.
    /// </summary>
    GUIStyle btnSty;
    bool CheckBtn(string text)
    {
        if (btnSty == null)
        {
            btnSty = new GUIStyle(GUI.skin.button);
            btnSty.fontSize = fontSize;
        }
        return GUILayout.Button(text, btnSty, btnWOpt, btnHOpt);
    }

    void DrawToolBtn()
    {
        if (CheckBtn("返回")) type = ToolViewType.TOOL;
    }

    bool isToolMini = false;
    void DrawTool()
    {
        // When collapsed, only a half-size plus button is shown, and pressing it expands the
        // toolbar.
        if (isToolMini)
        {
            if (GUILayout.Button("+", GUILayout.Width(btnW / 2), GUILayout.Height(btnH / 2)))
                isToolMini = false;
            return;
        }
        GUILayout.BeginHorizontal();
        if (CheckBtn("收起")) isToolMini = true;
        if (CheckBtn("LOG")) type = ToolViewType.LOG;
        if (CheckBtn("Time")) type = ToolViewType.TIME_SCALE;
        if (CheckBtn("FPS")) type = ToolViewType.FPS;
        GUILayout.EndHorizontal();
    }

    public static void Log(StringBuilder str)
    {
        if (instance == null) return;

        instance.LogSelf(str.ToString());
    }
    void LogSelf(string str)
    {
        // With a search string, messages that do not contain it are discarded, not hidden, so
        // clearing the filter does not bring them back.
        if (!string.IsNullOrEmpty(logFindStr) && !string.IsNullOrEmpty(str))
        {
            if (str.IndexOf(logFindStr) == -1)
                return;
        }
        // Once the text passes 8192 characters, the first 4096 are dropped before appending, so
        // the buffer stays near that size while the counter keeps rising.
        if (logStr.Length > logLenght)
        {
            logStr = logStr.Remove(0, logLenght / 2);
        }
        logStr += "\n[" + logCount++ + "]" + str;
    }
    string logStr = "";
    int logCount = 0;
    int logLenght = 1024 * 8;
    Vector2 scrollVec;
    string logFindStr = "";
    GUIStyle txtSty;
    void DrawLog()
    {
        GUILayout.BeginHorizontal();
        DrawToolBtn();
        if (DortanorLog.IsOpen)
        {
            // Turning logging off also clears the buffer and restarts numbering.
            if (CheckBtn("关"))
            {
                logCount = 0;
                logStr = "";
                DortanorLog.Close();
            }
        }
        else
        {
            if (CheckBtn("开")) DortanorLog.Open();
        }
        logFindStr = GUILayout.TextField(logFindStr, GUILayout.Width(btnW * 2), btnHOpt);
        GUILayout.EndHorizontal();
        // The scroll area fills the screen below the button row, leaving half a button height as a
        // margin.
        scrollVec = GUILayout.BeginScrollView(scrollVec, 
            GUILayout.Width(Screen.width - 10), 
            GUILayout.Height(Screen.height - btnH * 1.5f));

        if (txtSty == null)
        {
            txtSty = new GUIStyle();
            txtSty.fontSize = fontSize;
            txtSty.normal.textColor = Color.red;
            txtSty.wordWrap = true;
        }
        GUILayout.Label(logStr, txtSty,GUILayout.Width(Screen.width - 30));
        GUILayout.EndScrollView();
    }
    void DrawTime()
    {
        GUILayout.BeginHorizontal();
        DrawToolBtn();
        if (CheckBtn("恢复")) Time.timeScale = 1;
        // The pause button's label shows the current time scale.
        if (CheckBtn("暂停 " + Time.timeScale)) Time.timeScale = 0;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        if (CheckBtn("0.2X")) Time.timeScale = 0.2f;
        if (CheckBtn("0.6X")) Time.timeScale = 0.6f;
        if (CheckBtn("1.5X")) Time.timeScale = 1.5f;
        if (CheckBtn("2X")) Time.timeScale = 2;
        if (CheckBtn("3X")) Time.timeScale = 3;
        GUILayout.EndHorizontal();
    }

    DortanorFPS fpsObj;
    void DrawFPS()
    {
        GUILayout.BeginHorizontal();
        DrawToolBtn();
        // fpsObj compares equal to null once the component is destroyed, which brings the ADD
        // button back.
        if (fpsObj == null)
        {
            if (CheckBtn("ADD")) fpsObj = gameObject.AddComponent<DortanorFPS>();
        }
        else
        {
            if (CheckBtn("Remove"))
            {
                // The editor uses DestroyImmediate, and builds use the deferred Destroy.
                if (Application.isEditor)
                {
                    DestroyImmediate(fpsObj);
                }
                else
                {
                    Destroy(fpsObj);
                }
            }
        }
        GUILayout.EndHorizontal();
    }
}

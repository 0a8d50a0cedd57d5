using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speech bubble of a run (view Resources/UI/UISpeak.prefab, through UIManager). A story (the
/// level's lines in StoryConfig, through StoryManager) is said one line at a time with who says it;
/// each tap (OnClickNext) goes on, and after the last line the panel goes and the callback hears that
/// something was said (false at once when there is no such story). An offer ("push") of a weapon or a
/// wing is a line at the player with a yes and a no (OnClickPush), whose answer goes to the callback.
/// </summary>
public class UISpeak : MonoBehaviour
{
    public const string Name = "UISpeak";

    /// <summary>The story of a level said as it starts (StoryConfig's position 2).</summary>
    public const int c_storyBegin = 2;

    public GameObject m_objectBubble;
    public Text m_textName;
    public Text m_textContent;
    public GameObject m_objectNext;
    public GameObject m_objectPush;

    List<string[]> m_lines = new List<string[]>();
    int m_index;
    CallBack_Void_B m_callBack;

    /// <summary>
    /// Says the run's level story at position storyID. key is the road's own (Ground.key, null for
    /// none); target, when given, is who the bubble is over; depth below 0 puts the panel in front.
    /// </summary>
    public static void Show(int storyID, CallBack_Void_B callBack, string key, Transform target, int depth)
    {
        Speak(LevelModelManager.Instance.levelID, storyID, callBack, target, depth);
    }

    /// <summary>
    /// Says the level's opening story, the first time the level is entered.
    /// </summary>
    public static void ShowStory(int levelID, CallBack_Void_B callBack, Transform target)
    {
        Speak(levelID, c_storyBegin, callBack, target, -1);
    }

    public static bool ShowPush_Equipment(int speakID, CallBack_Void_B callBack, Vector3 screenPos)
    {
        return Push(speakID, callBack, screenPos);
    }

    public static bool ShowPush_Wing(int speakID, CallBack_Void_B callBack, Vector3 screenPos)
    {
        return Push(speakID, callBack, screenPos);
    }

    /// <summary>
    /// The wing offer of the wing level: the screen behind goes black first (onBlack).
    /// </summary>
    public static bool ShowPush_WingSpecial(CallBack_Void_B callBack, CallBack_Void onBlack, Vector3 screenPos)
    {
        if (onBlack != null)
            onBlack();
        return Push(0, callBack, screenPos);
    }

    static void Speak(int levelID, int position, CallBack_Void_B callBack, Transform target, int depth)
    {
        // A level's opening story is said once (StoryManager keeps the last level whose story was said).
        StoryClass story = position == c_storyBegin && !StoryManager.instance.IsShowStoryPanelBegin() ? null : StoryManager.instance.GetStory(levelID, position);
        if (story == null || story.contentArry == null)
        {
            if (callBack != null)
                callBack(false);
            return;
        }
        UISpeak panel = Open(depth);
        panel.m_lines.Clear();
        foreach (TalkContent talk in story.contentArry)
            foreach (string line in talk.contentArr)
                panel.m_lines.Add(new[] { talk.RoleName, line });
        panel.m_index = 0;
        panel.m_callBack = callBack;
        panel.m_objectNext.SetActive(true);
        panel.m_objectPush.SetActive(false);
        if (target != null)
            panel.m_objectBubble.transform.position = CameraFollow.Instance.cam[0].WorldToScreenPoint(target.position);
        panel.ShowLine();
    }

    /// <summary>
    /// An offer: the line speakID of the level's stories if there is one, at the player on the screen.
    /// </summary>
    static bool Push(int speakID, CallBack_Void_B callBack, Vector3 screenPos)
    {
        UISpeak panel = Open(-1);
        StoryClass story = speakID > 0 ? StoryManager.instance.GetStory(LevelModelManager.Instance.levelID, speakID) : null;
        TalkContent talk = story != null && story.contentArry != null && story.contentArry.Length > 0 ? story.contentArry[0] : null;
        panel.m_textName.text = talk != null ? talk.RoleName : "";
        panel.m_textContent.text = talk != null ? talk.content : "";
        panel.m_lines.Clear();
        panel.m_callBack = callBack;
        panel.m_objectNext.SetActive(false);
        panel.m_objectPush.SetActive(true);
        panel.m_objectBubble.transform.position = screenPos;
        return true;
    }

    static UISpeak Open(int depth)
    {
        if (depth < 0)
            depth = UIManager.instance.GetTopPanelZ() + 500;
        return UIManager.instance.ShowPanel(Name, depth).GetComponent<UISpeak>();
    }

    void ShowLine()
    {
        m_textName.text = m_lines[m_index][0];
        m_textContent.text = m_lines[m_index][1];
    }

    public void OnClickNext()
    {
        if (++m_index < m_lines.Count)
            ShowLine();
        else
            Close(true);
    }

    public void OnClickPush(bool accept)
    {
        Close(accept);
    }

    void Close(bool result)
    {
        GameHelper.HidePanelPoor(UIManager.instance, Name);
        CallBack_Void_B callBack = m_callBack;
        m_callBack = null;
        if (callBack != null)
            callBack(result);
    }
}

// The typed lines that stand for the player's taps and swipes (the engine's input), read by the start:
//   tap <object>                  the Button on that object (a name or a path such as UIMain/m_buttonStart) is clicked
//   tap <object> <OnClickMethod> [number]  that tap handler of the object's scripts is called (with the number)
//   key <A|D|Space|...> [seconds] the key is held (one frame if no time is given)
//   type <object> <text>         the text is typed into the InputField on that object
//   swipe left|right [seconds]    the runner runs that way (one frame if no time is given), as the in-run swipe asks the game (UIInterface)
//   attack                        the runner attacks, as the in-run tap asks the game
//   wait <seconds>                the frames of that much game time run
//   # ...                         a comment
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class InputLines
{
    public static void Run(IEnumerable<string> lines)
    {
        string shown = "";
        foreach (string raw in lines)
        {
            shown = ShowScreen(shown);
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("[input] " + line);
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "tap": Tap(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? (object)int.Parse(words[3]) : null); StandInEngine.RunFrame(); break;
                case "key": Hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words.Length > 2 ? float.Parse(words[2]) : 0f); break;
                case "swipe": Swipe(words[1] == "left", words.Length > 2 ? float.Parse(words[2]) : 0f); break;
                case "type": Type(words[1], line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim()); break;
                case "attack": Game(inf => inf.roleReleaseAttackSkill()); break;
                case "wait": StandInEngine.RunSeconds(float.Parse(words[1])); break;
                default: Console.WriteLine("[input] unknown line: " + line); break;
            }
        }
        ShowScreen(shown);
    }

    // Prints the panels on screen when they change (UIManager holds them as its children) and the run's tutorial prompt.
    static string ShowScreen(string before)
    {
        var names = new List<string>();
        if (UIManager.instance != null)
            foreach (Transform panel in UIManager.instance.transform)
                if (panel.gameObject.activeSelf) names.Add(panel.name);
        if (GameRunUI.instance != null && GameRunUI.instance.gameObject.activeInHierarchy)
            foreach (GameRunTeaching step in GameRunUI.instance.m_teachUI.m_listTeaching)
                if (step.gameObject.activeSelf) names.Add("the tutorial's " + step.type + " prompt");
        string now = string.Join(", ", names);
        if (now != before) Console.WriteLine("[screen] " + (now.Length == 0 ? "no panel" : now));
        return now;
    }

    static void Tap(string target, string handler, object value)
    {
        GameObject go = GameObject.Find(target);
        if (go == null) { Console.WriteLine("[input] nothing to tap: " + target + " is not on screen"); return; }
        if (handler != null) { go.SendMessage(handler, value, SendMessageOptions.RequireReceiver); return; }
        Button button = go.GetComponent<Button>();
        if (button == null) { Console.WriteLine("[input] " + target + " is not a button"); return; }
        button.onClick.Invoke();
    }

    static void Type(string target, string text)
    {
        InputField field = GameObject.Find(target) == null ? null : GameObject.Find(target).GetComponent<InputField>();
        if (field == null) { Console.WriteLine("[input] no text field: " + target); return; }
        field.text = text;
    }

    static void Game(Action<UIInterface> ask)
    {
        if (LTUIInterface.instance.mInf == null || PlayerControl.Instance == null) { Console.WriteLine("[input] no run is on"); return; }
        ask(LTUIInterface.instance.mInf);
        StandInEngine.RunFrame();
    }

    static void Swipe(bool left, float seconds)
    {
        int frames = Math.Max(1, Mathf.CeilToInt(seconds / StandInEngine.FrameTime));
        for (int i = 0; i < frames; i++) Game(inf => { if (left) inf.roleMoveToleLeft(); else inf.roleMoveToRight(); });
    }

    static void Hold(KeyCode key, float seconds)
    {
        int frames = Math.Max(1, Mathf.CeilToInt(seconds / StandInEngine.FrameTime));
        for (int i = 0; i < frames; i++) { Input.Press(key); StandInEngine.RunFrame(); }
    }
}

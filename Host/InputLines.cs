// The typed lines that stand for the player's taps and swipes (the engine's input), read by the start:
//   tap <object>                  the Button on that object (a name or a path such as UIMain/m_buttonStart) is clicked
//                                 (one that nothing is joined to says so, naming the panel's tap handlers)
//   tap <object> <OnClickMethod> [number|true|false]  that tap handler of the object's scripts is called (with the value);
//                                 an editor command ([ContextMenu]) is no tap and is refused
//   key <A|D|Space|...> [seconds] the key is held (one frame if no time is given)
//   type <object> <text>         the text is typed into the InputField on that object
//   swipe left|right [seconds]    the runner runs that way (one frame if no time is given), as the in-run swipe asks the game (UIInterface)
//   attack [seconds every]        the runner attacks, as the in-run tap asks the game (every that many seconds
//                                 for that long, or until the PK fight is over)
//   special | finisher | roll     the special attack (a run), the finisher or the roll (a PK fight), as the in-run panels ask the game
//   wait <seconds>                the frames of that much game time run
//   # ...                         a comment
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class InputLines
{
    public static void Run(IEnumerable<string> lines)
    {
        string shown = "", fighters = "", road = "";
        GameEventDispatcher.addListener(CharacterGetDeathEvent.Name, (sender, e) => PlayerControl.Instance.StartCoroutine(Fell((DeadTrigger)sender, ((CharacterGetDeathEvent)e).deathType)));
        foreach (string raw in lines)
        {
            shown = ShowScreen(shown);
            fighters = ShowEnemies(fighters);
            road = ShowRoad(road);
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("[input] " + line);
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "tap": Tap(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? (words[3] == "true" || words[3] == "false" ? (object)bool.Parse(words[3]) : int.Parse(words[3])) : null); StandInEngine.RunFrame(); break;
                case "key": Hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words.Length > 2 ? float.Parse(words[2]) : 0f); break;
                case "swipe": Swipe(words[1] == "left", words.Length > 2 ? float.Parse(words[2]) : 0f); break;
                case "type": Type(words[1], line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim()); break;
                case "attack": Attack(words.Length > 2 ? float.Parse(words[1]) : 0f, words.Length > 2 ? float.Parse(words[2]) : 1f); break;
                case "special": Game(inf => Console.WriteLine("[input] special attack " + (inf.roleReleaseSpecialAttack() ? "released" : "refused"))); break;
                case "finisher": Game(inf => Console.WriteLine("[input] finisher " + (inf.roleReleasePKFinishAttack() ? "released" : "refused"))); break;
                case "roll": Game(inf => Console.WriteLine("[input] roll " + (inf.roleReleasePKRoll() ? "released" : "refused"))); break;
                case "wait": StandInEngine.RunSeconds(float.Parse(words[1])); break;
                default: Console.WriteLine("[input] unknown line: " + line); break;
            }
        }
        ShowScreen(shown);
        ShowEnemies(fighters);
        ShowRoad(road);
    }

    // A fall zone's event (DeadTrigger), told at the frame's end: where the player fell, the zone's respawn point and where the
    // player stands then.
    static IEnumerator Fell(DeadTrigger zone, DeathType type)
    {
        float z = PlayerControl.Instance.trans.position.z;
        yield return new WaitForEndOfFrame();
        Console.WriteLine("[road] the player fell into " + zone.name + " (" + type + ") at z " + z.ToString("0.0") + ", its respawn point z "
            + zone.GetResurrectPosition().z.ToString("0.0") + "; the player stands at z " + PlayerControl.Instance.trans.position.z.ToString("0.0"));
    }

    // Prints the run's road (its shown plans), the train ride's field, who holds the camera (the follow camera, or a
    // road camera's clip) with its distance and height, the fog and where its moving obstacles' models are, when they change.
    static string ShowRoad(string before)
    {
        if (GroundManager.instance == null || GroundManager.instance.curGround == null || CameraFollow.Instance == null) return before;
        Obstacles road = GroundManager.instance.curGround.GetComponent<Obstacles>();
        string now = (road != null ? road.GetObstacleName() : GroundManager.instance.curGround.name)
            + (GroundManager.instance.openTrainMode ? ", on the train ride (field z " + GroundManager.instance.StartPoint().z.ToString("0") + ".." + GroundManager.instance.EndPoint().z.ToString("0") + ")" : "")
            + (CameraFollow.Instance.cam[0].gameObject.activeSelf ? ", the follow camera" : ", a road camera's clip") + " (distance " + CameraFollow.Instance.distance.ToString("0.#")
            + ", height " + CameraFollow.Instance.height.ToString("0.#") + "), fog " + (RenderSettings.fog ? "on" : "off")
            + string.Concat(GroundManager.instance.curGround.GetComponentsInChildren<ObstacleComponent>().Where(o => o.type == ObstacleType.两点移动)
                .Select(o => ", a moving obstacle at z " + o.ObstacleTrans.position.z.ToString("0.0")));
        if (now != before) Console.WriteLine("[road] " + now + " (player at z " + PlayerControl.Instance.trans.position.z.ToString("0.0") + ")");
        return now;
    }

    // Prints the player's and the level's enemies' (or the PK opponent's) blood when it changes (EnemyManager holds the enemies in the run),
    // with what the run's panel shows (its blood bar and rage) and the blood of a level's animal to protect.
    static string ShowEnemies(string before)
    {
        if (EnemyManager.instance == null || Master.GameState != GameState.Running || PlayerControl.Instance == null
            || float.IsNaN(PlayerControl.Instance.shipsContrl.healthy.HPPercent())) return before;
        var names = new List<string> { "player " + (PlayerControl.Instance.shipsContrl.healthy.HPPercent() * 100).ToString("0") + "%" };
        if (GameControl.instance.isPKMode) names.Add("opponent " + (100f * PKAIControl.Instance.curHP / PKAIControl.Instance.maxHP).ToString("0") + "%");
        else if (GameRunUI.instance != null && GameRunUI.instance.gameObject.activeInHierarchy)
            names[0] += " (bar " + GameRunUI.instance.m_textBlood.text + ", rage " + GameRunUI.instance.m_energyUI.m_energy + ")";
        if (LevelModelManager.Instance != null && LevelModelManager.Instance.IsProtectedNpcExist()) names.Add("animal " + GameDataManager.getVali(G_DataType.BASIC_SCORE));
        foreach (EnemyBase enemy in EnemyManager.instance.enemyList)
            names.Add(enemy.name + " " + (enemy.LastBloodRate() * 100).ToString("0") + "%");
        string now = string.Join(", ", names);
        if (now != before) Console.WriteLine("[blood] " + now);
        return now;
    }

    // Prints the panels on screen, with their pay buttons' prices, when they change (UIManager holds them as its
    // children), the run's or the PK's tutorial prompt, the skill the preview plays, and a countdown level's clock.
    static string ShowScreen(string before)
    {
        var names = new List<string>();
        if (UIManager.instance != null)
            foreach (Transform panel in UIManager.instance.transform)
                if (panel.gameObject.activeSelf) names.Add(panel.name + Prices(panel));
        bool run = GameRunUI.instance != null && GameRunUI.instance.gameObject.activeInHierarchy;
        if (run)
            foreach (GameRunTeaching step in GameRunUI.instance.m_teachUI.m_listTeaching)
                if (step.gameObject.activeSelf) names.Add("the tutorial's " + step.type + " prompt");
        if (PreviewScenes.instance != null && PreviewScenes.instance.gameObject.activeInHierarchy)
            foreach (SkillBase skill in UnityEngine.Object.FindObjectsOfType<SkillBase>())
                names.Add("the preview's " + skill.name);
        if (PKGameRunPanel.instance != null && PKGameRunPanel.instance.gameObject.activeInHierarchy)
            foreach (GameObject step in PKGameRunPanel.instance.m_teachUI.m_listTeaching)
                if (step.activeSelf) names.Add("the PK tutorial's " + step.transform.parent.name + " prompt");
        string now = string.Join(", ", names);
        if (now != before) Console.WriteLine("[screen] " + (now.Length == 0 ? "no panel" : now)
            + (run && GameRunUI.instance.m_textCountDown.gameObject.activeSelf ? ", the clock " + GameRunUI.instance.m_textCountDown.text : ""));
        return now;
    }

    // What the panel's shown pay buttons (ButtonPayConfig) read: caption, price in coins or diamonds, money price.
    static string Prices(Transform panel)
    {
        var shown = new List<string>();
        foreach (ButtonPayConfig b in panel.GetComponentsInChildren<ButtonPayConfig>())
            shown.Add(b.m_labelButton.text + (b.m_objectPay != null && b.m_objectPay.activeSelf ? " " + b.m_labelPay.text : "")
                + (b.m_objectRMB != null && b.m_objectRMB.activeSelf ? " " + b.m_labelRMB.text : ""));
        return shown.Count == 0 ? "" : " [" + string.Join("; ", shown) + "]";
    }

    static void Tap(string target, string handler, object value)
    {
        GameObject go = GameObject.Find(target);
        if (go == null) { Console.WriteLine("[input] nothing to tap: " + target + " is not on screen"); return; }
        if (handler != null && go.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods().Any(m => m.Name == handler && m.IsDefined(typeof(ContextMenu), true))))
        { Console.WriteLine("[input] " + handler + " of " + target + " is an editor command, not a tap"); return; }
        if (handler != null) { go.SendMessage(handler, value, SendMessageOptions.RequireReceiver); return; }
        Button button = go.GetComponent<Button>();
        if (button == null) { Console.WriteLine("[input] " + target + " is not a button"); return; }
        if (button.onClick.ListenerCount == 0)
        {
            MonoBehaviour panel = go.GetComponentsInParent<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethods().Any(m => m.Name.StartsWith("OnClick")));
            Console.WriteLine("[input] nothing is joined to the Button " + target + " (no view joins a Button to a tap handler); a panel's tap is `tap <panel> <OnClick…>`"
                + (panel == null ? "" : ", here " + string.Join(", ", panel.GetType().GetMethods().Where(m => m.Name.StartsWith("OnClick")).Select(m => "`tap " + panel.name + " " + m.Name + "`").Distinct())));
            return;
        }
        button.onClick.Invoke();
    }

    static void Type(string target, string text)
    {
        InputField field = GameObject.Find(target) == null ? null : GameObject.Find(target).GetComponent<InputField>();
        if (field == null) { Console.WriteLine("[input] no text field: " + target); return; }
        field.text = text;
    }

    // false when no run is on, or the PK fight is over (its run panel, with the buttons, is gone)
    static bool Game(Action<UIInterface> ask)
    {
        if (LTUIInterface.instance.mInf == null || PlayerControl.Instance == null) { Console.WriteLine("[input] no run is on"); return false; }
        if (GameControl.instance != null && GameControl.instance.PKEND) { Console.WriteLine("[input] the PK fight is over"); return false; }
        ask(LTUIInterface.instance.mInf);
        StandInEngine.RunFrame();
        return true;
    }

    static void Attack(float seconds, float every)
    {
        for (float t = every; Game(inf => inf.roleReleaseAttackSkill()) && t < seconds; t += every)
            StandInEngine.RunSeconds(every - StandInEngine.FrameTime);
    }

    static void Swipe(bool left, float seconds)
    {
        for (int i = 0; i < Frames(seconds); i++) Game(inf => { if (left) inf.roleMoveToleLeft(); else inf.roleMoveToRight(); });
    }

    static void Hold(KeyCode key, float seconds)
    {
        for (int i = 0; i < Frames(seconds); i++) { Input.Press(key); StandInEngine.RunFrame(); }
    }

    // The frames that hold an input for that long: at least one.
    static int Frames(float seconds) { return Math.Max(1, Mathf.CeilToInt(seconds / StandInEngine.FrameTime)); }
}

// The start's watch on what a run shows and no log line tells (on the camera box the start builds): a "[show]" line
// when the main camera's smooth shake starts, its white flash turns on or off, a drop's coins or props fly, land
// or are picked up, an enemy rolls or dies (its box off, its death effect), or the protected animal's
// blood bar shows or hides.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class RunWatch : MonoBehaviour
{
    static readonly FieldInfo shaking = typeof(SmoothShakeEffect).GetField("isShowEffect", BindingFlags.Instance | BindingFlags.NonPublic);
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    readonly Dictionary<Transform, float> lastY = new Dictionary<Transform, float>();

    void LateUpdate()
    {
        CameraFollow follow = GetComponent<CameraFollow>();
        Show("shake", (bool)shaking.GetValue(GetComponent<SmoothShakeEffect>()) ? "the camera's smooth shake plays" : null);
        Show("flash", follow.cameraBlur.enabled ? "the camera's white flash is on" : "the camera's white flash is off");
        Show("coins", Drop(FindObjectsOfType<PickupSpawn>().Select(c => c.transform), "coins"));
        Show("props", Drop(FindObjectsOfType<PropSpawn>().Select(p => p.transform), "props"));
        Enemy[] enemies = FindObjectsOfType<Enemy>();
        Show("dead", string.Join(", ", enemies.Where(e => e.transform.position.y < 500f && !e.GetComponent<BoxCollider>().enabled)
            .Select(e => e.name + " dies: its trigger box off" + (e.transform.Find("deadEffect").GetComponent<ParticleSystem>().isPlaying ? ", its death effect playing" : ""))));
        Show("roll", string.Join(", ", enemies.Where(e => e.IFsm.Fsm.ActiveStateName == "翻滚").Select(e => e.name + " rolls away from the hit")));
        ProtectedNpc npc = FindObjectOfType<ProtectedNpc>();
        if (npc != null && npc.hpBar != null)
            Show("bar", "the animal's blood bar is " + (npc.hpBar.gameObject.activeSelf ? "shown" : "hidden"));
    }

    // The drop's pieces in the air (moving) or on the ground (at rest), by name, with their places.
    string Drop(IEnumerable<Transform> pieces, string kind)
    {
        var air = new List<string>(); var ground = new List<string>();
        foreach (Transform t in pieces.Where(t => t.position.y < 500f))
        {
            bool moving = !lastY.TryGetValue(t, out float y) || Mathf.Abs(y - t.position.y) > 1e-4f;
            lastY[t] = t.position.y;
            (moving ? air : ground).Add(t.name.Replace("(Clone)", ""));
        }
        shown.TryGetValue(kind, out string before);
        if (air.Count + ground.Count == 0) return before == null || before.StartsWith("the ") ? before : "the " + kind + " were picked up";
        return kind + ": " + (air.Count > 0 ? air.Count + " in the air (" + string.Join(", ", air.Distinct()) + ")" : "")
            + (air.Count > 0 && ground.Count > 0 ? ", " : "") + (ground.Count > 0 ? ground.Count + " landed (" + string.Join(", ", ground.Distinct()) + ")" : "");
    }

    void Show(string what, string now)
    {
        if (shown.TryGetValue(what, out string before) && before == now) return;
        bool first = !shown.ContainsKey(what);
        shown[what] = now;
        if (now != null && now.Length > 0 && !(first && now.EndsWith(" off"))) Console.WriteLine("[show] " + now);
    }
}

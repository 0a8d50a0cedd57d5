using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bosses' rewards of the run: the items (id, count) won from each boss slot in turn, and the next
/// slot's index (GameRunTipsUI adds to them as boss boxes open).
/// </summary>
public class GameRunBossUI : MonoBehaviour
{
    public static List<Dictionary<int, int>> s_bossCount = new List<Dictionary<int, int>>();
    public static int s_bossIndex;
}

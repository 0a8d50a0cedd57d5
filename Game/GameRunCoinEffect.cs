using UnityEngine;

/// <summary>
/// The coin counter's effect on the in-run panel (made by GameRunTipsUI from its template); it plays its
/// particles and goes when they end.
/// </summary>
public class GameRunCoinEffect : MonoBehaviour
{
    public void init(GameObject template)
    {
        GameHelper.DestroyObject(gameObject, template, CommonTools.PlayEffect(gameObject));
    }
}

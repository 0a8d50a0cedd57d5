using UnityEngine;

/// <summary>
/// One step of the level tutorial, in order under GameRunTeachingUI: the object is the step's prompt.
/// A positive distance ends the step when the player has gone that far; zero or less, at a press.
/// </summary>
public class GameRunTeaching : MonoBehaviour
{
    public GameRunTeachingUI.TypeTeaching type;
    public float distance;
}

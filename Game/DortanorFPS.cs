using UnityEngine;

/// <summary>
/// 帧率显示
/// </summary>
public class DortanorFPS : MonoBehaviour
{
    /// <summary>Seconds over which frames are counted before the figure is refreshed.</summary>
    const float UPDATE_GAP = 0.5f;

    int frames;
    float time;
    float fps;

    void Update()
    {
        // Unscaled time, so the figure stays right while the game is paused or slowed.
        frames++;
        time += Time.unscaledDeltaTime;
        if (time >= UPDATE_GAP)
        {
            fps = frames / time;
            frames = 0;
            time = 0;
        }
    }

    void OnGUI()
    {
        GUILayout.Label("FPS: " + fps.ToString("F1"));
    }
}

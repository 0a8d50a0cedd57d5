/*
 * Measures the frame rate while ShowFPS is on and draws it as a colored label at the top right of
 * the screen. Update averages frames over each interval, and OnGUI shows the latest result.
 */
using UnityEngine;

public class FpsDisplayState : MonoBehaviour
{
    public bool ShowFPS = false;
    public float updateInterval = 0.1f;
    private float lastInterval;
    private int frames = 0;
    private float fps; 

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
        if (ShowFPS)
        {
            // Above 30 is green, above 15 up to 30 is yellow, and 15 or below is red. Exactly 30
            // therefore shows yellow.
            if (fps > 30f)
                GUI.color = Color.green;
            else if (fps > 15f)
                GUI.color = Color.yellow;
            else
                GUI.color = Color.red;
            string text = "FPS:" + fps.ToString("f0");
            GUI.Label(new Rect(Screen.width - 200, 0f, 200f, 150f), text);
        }
    }


    void Update()
    {
        if (ShowFPS)
        {
            frames++;
            float curInterval = Time.realtimeSinceStartup;
            if (curInterval > lastInterval + updateInterval)
            {
                // Example: 7 frames over 0.105 s gives about 66.7 fps. Real time is used, so the
                // time scale has no effect. lastInterval does not advance while ShowFPS is off, so
                // the first reading after switching on averages over the whole gap.
                fps = frames / (curInterval - lastInterval);
                frames = 0;
                lastInterval = curInterval;
            }
        }
    }
}

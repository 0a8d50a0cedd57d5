/*
 * Debug overlay that, on every OnGUI pass, draws the obstacle name of GroundManager's current
 * ground in the top-left corner. A static helper forwards a button press to the log sender,
 * passing the button id as an int and the page id as a string.
 */
using UnityEngine;

public class DebugLog : MonoBehaviour {

    GroundManager groundManager;

    void Start()
    {
    }

    public static void SendButtonLog(PageID pageId, ButtonID btnId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, ((int)pageId).ToString());
    }

    void OnGUI()
    {
        // The lookup is retried on every OnGUI call until GroundManager.instance exists, and
        // drawing is skipped until then.
        if (groundManager == null)
            groundManager = GroundManager.instance;
        if (groundManager == null)
            return;

        if (groundManager.curGround != null)
        {
            Obstacles cur = groundManager.curGround.GetComponent<Obstacles>();
            if (cur != null)
            {
                // Sets the label font size on the shared GUI.skin, which also changes any other
                // label drawn with that skin.
                GUI.skin.label.fontSize = 35;
                string label = cur.GetObstacleName();
                GUI.Label(new Rect(0, 0, 800, 100), label);
            }
        }
    }
}

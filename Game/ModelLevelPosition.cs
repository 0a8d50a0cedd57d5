/*
 * Rotates the line sprites that join consecutive level nodes on the map. Each child of lparent is
 * matched by index to a pair of entries in levelNodesPos.
 */
using UnityEngine;
using System.Collections.Generic;
using UIAssistTools;

public class ModelLevelPosition : MonoBehaviour
{
    public List<Vector2> levelNodesPos;
    public List<Vector2> specialPos;
    public List<Vector2> midleLinePos;

    public int Special_Length;

    public Transform lparent;
    public Transform specialParent;
    public GameObject star;
    public GameObject linePoint;
    public Transform lineParent;
    public List<GameObject> lines;
    public List<GameObject> levels;
    public List<GameObject> specialLevels;
    
    public void refreshLine()
    {
        // Child i is the line from node i to node i+1. The skip keeps levelNodesPos[i + 1] in
        // range when there are more children than node pairs.
        for (int i = 0; i < lparent.childCount - 1; i++)
        {

            if (i >= levelNodesPos.Count-1)
            {
                continue;
            }

            // Find returns null if the child has no "Sprite" child, and setting its angles then
            // throws.
            Transform lineObj = lparent.GetChild(i).Find("Sprite");

            float distance = Vector2.Distance(levelNodesPos[i], levelNodesPos[i + 1]);

            //计算斜线角度
            float angle = Mathf.Atan((levelNodesPos[i + 1].y - levelNodesPos[i].y) / (levelNodesPos[i + 1].x - levelNodesPos[i].x));

            angle = angle / Mathf.PI * 180;

            float dangle;

            // The z angle is the direction from node i+1 back to node i. From (0,0) to (1,1), atan
            // gives 45 and dangle is -135. From (0,0) to (-1,1), it gives -45 and dangle stays
            // -45. Equal x, or equal y with the next node to the left, falls to -90.
            if (levelNodesPos[i + 1].y >= levelNodesPos[i].y && levelNodesPos[i + 1].x > levelNodesPos[i].x)
                dangle = - (180 - angle);

            else if (levelNodesPos[i + 1].y > levelNodesPos[i].y && levelNodesPos[i + 1].x < levelNodesPos[i].x)
                dangle = angle;

            else if (levelNodesPos[i + 1].y < levelNodesPos[i].y && levelNodesPos[i + 1].x > levelNodesPos[i].x)
                dangle = 180 + angle;

            else if (levelNodesPos[i + 1].y < levelNodesPos[i].y && levelNodesPos[i + 1].x < levelNodesPos[i].x)
                dangle = angle;

            else
                dangle = -90;


            lineObj.localEulerAngles = new Vector3(0, 0, dangle);
        }
    }
}

/*
 * Sets the draw order once, in Start. In UI mode it makes sure a Canvas exists and gives it its
 * own sorting order. Otherwise it writes the order to every Renderer found below this object.
 */
using UnityEngine;

public class UIDepath : MonoBehaviour
{
    public bool isUI = true;
    public int order = 0;

    // Use this for initialization
    void Start() {
	    if(isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if(canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
            
        }
        else
        {
            // GetComponentsInChildren includes this object's own renderers and those of active
            // children, but skips inactive ones.
            Renderer[] renders= GetComponentsInChildren<Renderer>();
            foreach(Renderer r in renders)
            {
                r.sortingOrder = order;
            }
            
        }
	}
}

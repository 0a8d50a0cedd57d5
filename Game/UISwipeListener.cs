using UnityEngine;

/// <summary>
/// Pages a panel by swiping (GameHelper.addTouchListener): a touch that ends at least
/// c_minDistance pixels to the right of where it began calls onPrevious, to the left onNext.
/// </summary>
public class UISwipeListener : MonoBehaviour
{
    public const float c_minDistance = 50f;

    public CallBack_Void onPrevious;
    public CallBack_Void onNext;

    private Vector2 m_start;

    void Update()
    {
        if (Input.touchCount == 0)
            return;
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
            m_start = touch.position;
        if (touch.phase != TouchPhase.Ended)
            return;
        float distance = touch.position.x - m_start.x;
        if (distance >= c_minDistance && onPrevious != null)
            onPrevious();
        else if (distance <= -c_minDistance && onNext != null)
            onNext();
    }
}

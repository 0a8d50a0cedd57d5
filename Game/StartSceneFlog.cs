/*
 * Plays a jump-from-water clip once, then switches to an idle clip, and puts the child back at a
 * fixed local position whenever the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class StartSceneFlog : MonoBehaviour
{
    public Animation ani;
    private bool isJump = false;

    public Transform child;
    void Start()
    {
        StartCoroutine("playAnim");
        child.localPosition = Vector3.Slerp(child.localPosition, Vector3.zero, ani["JumpFromWater"].length);
        if (child.localPosition == Vector3.zero)
        {
            isJump = true;
        }
    }
    void OnEnable() 
    {
        isJump = false;
    }
    void OnDisable()
    {
        child.localPosition = new Vector3(1.831609f, -1.529627f, -1.661295f);
    }

    /// <summary>
    /// 水草在转场画面时,在水里面动画播放
    /// </summary>
    /// <returns></returns>
    IEnumerator playAnim()
    {

        ani.Play("JumpFromWater");

        // Waits the clip's full length in seconds before the idle clip starts.
        yield return new WaitForSeconds(ani["JumpFromWater"].length);

        ani.Play("AwaitLocal");

        ani.wrapMode = WrapMode.Loop;
    }

    void Update()
    {

    }
}

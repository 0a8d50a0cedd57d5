/*
 * Each time the object is enabled, waits 2 seconds, activates the animated object and plays its
 * fly clip once.
 */
using UnityEngine;
using System.Collections;

public class StartSceneMonkey : MonoBehaviour {

	public Animation ani;
	void OnEnable () {
		StartCoroutine("playAnim");
	}
	
    void Start () {
	
	}
	
	void Update () {
	
	}
    /// <summary>
    /// 转场开始，猴子猥琐出场
    /// </summary>
    /// <returns></returns>
    IEnumerator playAnim() 
	{
		yield return new WaitForSeconds(2);
		
		ani.gameObject.SetActive(true);
		
        ani.Play("fly");

        ani.wrapMode = WrapMode.Once;
    }
}

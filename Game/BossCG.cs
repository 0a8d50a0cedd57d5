/*
 * Plays a boss cutscene on an animator and exposes a static flag that is true while it runs, for
 * locking the player. Reset holds the "CG" state paused at its start with the boss hidden. init
 * shows the boss and plays it, and a coroutine clears the flag at 90% through.
 */
using UnityEngine;
using System.Collections;

public class BossCG : MonoBehaviour {
	public Animator m_animator;
	public GameObject m_objectBoss;
	private float m_speedOld;

	private static BossCG instance;
	
	public void Awake()
	{
		m_speedOld = m_animator.speed;
	}
	
	public void Reset()
	{
		m_animator.gameObject.SetActive(true);
		m_animator.Play("CG", 0, 0f);
		m_animator.speed = 0f;
		m_objectBoss.SetActive(false);
	}

	public static bool s_isLockPlayer
	{
		get
		{
			return instance != null;
		}
	}

	public void init()
	{
		m_objectBoss.SetActive(true);
		m_animator.speed = 1f;
		m_animator.Play("CG", 0, 0f);
		m_animator.Update(0f);
		instance = this;
		StopCoroutine("coroutine_move");
		StartCoroutine("coroutine_move");
	}
	
	IEnumerator coroutine_move()
	{
		while(true)
		{
			yield return null;
			
			if(m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
			{
				instance = null;
				yield break;
			}
		}
	}

	public void Finish()
	{
		m_objectBoss.SetActive(false);
	}
}

/*
 * Loops a swing animation for two transforms while the component is enabled. A coroutine snaps
 * both to their start points, waits m_FDelay, then moves them with DOTween over m_FDuration in two
 * alternating legs. Each tween is tagged with its own transform as id, and OnDisable uses those
 * ids to stop the loop and pause the tweens.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIMainMoveHelper : MonoBehaviour {
	/*-------------------------UI摆动特效-----------------------*/
	public Vector3 m_vec1,m_vec2,m_vec3;
	public Transform m_transform1,m_transform2;
	public float m_FDelay,m_FDuration;

	/*-------------------------UI摆动特效逻辑-----------------------*/
	public void OnEnable()
	{
		// The coroutine is started by name so that StopCoroutine can stop it with the same string
		// in OnDisable.
		StartCoroutine ("coroutine_mov");
	}
	private IEnumerator coroutine_mov()
	{
		while (true)
		{
			m_transform1.localPosition = m_vec1;
			m_transform2.localPosition = m_vec2;
			yield return new WaitForSeconds (m_FDelay);

			m_transform1.DOLocalMove (m_vec2, m_FDuration).SetId(m_transform1);
			m_transform2.DOLocalMove (m_vec3, m_FDuration).SetId(m_transform2);
			yield return new WaitForSeconds (m_FDuration);

			// Only the second transform jumps back to m_vec1 here; the first stays at m_vec2,
			// where the last leg left it.
			m_transform2.localPosition = m_vec1;
			yield return new WaitForSeconds (m_FDelay);

			m_transform1.DOLocalMove (m_vec3, m_FDuration).SetId(m_transform1);
			m_transform2.DOLocalMove (m_vec2, m_FDuration).SetId(m_transform2);
			yield return new WaitForSeconds (m_FDuration);
		}
	}
	public void OnDisable()
	{
		StopCoroutine ("coroutine_mov");
		// The tweens are paused, not killed; re-enabling starts a fresh loop, which creates new
		// tweens.
		DOTween.Pause(m_transform1);
		DOTween.Pause(m_transform2);
	}
}

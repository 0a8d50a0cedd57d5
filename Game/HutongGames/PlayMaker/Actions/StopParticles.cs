/*
 * PlayMaker action that, on entering its state, stops and clears every playing ParticleSystem on
 * the object and its active children. It does no per-frame work.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("停止播放粒子")]
	[ActionCategory("Enemy")]
	public class StopParticles : FsmStateAction
	{
		[RequiredField]
		[Tooltip("粒子对象")]
		public FsmGameObject gameObject;

		public override void Reset()
		{
			gameObject = null;
			particles = null;
		}

		ParticleSystem[] particles;

		public override void OnEnter()
		{
			particles = gameObject.Value.GetComponentsInChildren<ParticleSystem>();
			Stop();
		}

		void Stop()
		{
			for(int i = 0; i < particles.Length; i++)
			{
				if(particles[i].isPlaying)
				{
					particles[i].Stop();
					// Clear removes the particles that are still alive, so they disappear at once
					// instead of fading out.
					particles[i].Clear();
				}
			}
		}
	}
}

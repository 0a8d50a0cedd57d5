/*
 * PlayMaker action that activates a particle object and plays its child systems after a delay.
 * Once the longest system duration has passed, it destroys or deactivates the object. OnEnter
 * caches the systems, measures the duration and stops them. OnUpdate then counts down the delay,
 * counts down the duration, and finally applies the end action on every later frame.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("播放粒子")]
	[ActionCategory("Enemy")]
	public class PlayParticles : FsmStateAction
	{
		[RequiredField]
		[Tooltip("粒子对象")]
		public FsmGameObject gameObject;

		[Tooltip("延时时间")]
		public FsmFloat delay;

		[Tooltip("自动销毁")]
		public FsmBool autoDestroy;

		[Tooltip("自动置不激活")]
		public FsmBool autoInactive;

		public override void Reset()
		{
			gameObject = null;
			delay = 0f;
			autoDestroy = false;
			autoInactive = false;
			particles = null;
		}

		ParticleSystem[] particles;
		float curDelay, curTime;
		private float duration;

		public override void OnEnter()
		{
			gameObject.Value.SetActive(true);
			particles = gameObject.Value.GetComponentsInChildren<ParticleSystem>();
			duration = Duration();
			// Stopping and clearing any systems that are already running makes the delayed Play
			// start them with no particles left over.
			Stop();
			curDelay = delay.Value;
			curTime = duration;
		}

		public override void OnUpdate()
		{
			// With a delay of 0, the first update subtracts deltaTime, the value goes below 0, and
			// playback starts on that frame.
			if(curDelay >= 0)
			{
				curDelay -= Time.deltaTime;
				if(curDelay < 0) Play();
			}
			else if(curTime > 0)
			{
				curTime -= Time.deltaTime;
			}
			else
			{
				// If neither flag is set, the action stays in this branch doing nothing, and it
				// never calls Finish.
				if(autoDestroy.Value)
				{
					UnityEngine.Object.Destroy(gameObject.Value);
				}
				else if(autoInactive.Value)
				{
					gameObject.Value.SetActive(false);
				}
			}
		}

		void Stop()
		{
			for(int i = 0; i < particles.Length; i++)
			{
				if(particles[i].isPlaying)
				{
					particles[i].Stop();
					particles[i].Clear();
				}
			}
		}

		void Play()
		{
			for(int i = 0; i < particles.Length; i++)
			{
				particles[i].Play();
			}
		}

		float Duration()
		{
			float d = 0;
			for(int i = 0; i < particles.Length; i++)
			{
				// For example, systems lasting 1.5 and 3 seconds give a wait of 3.
				d = Mathf.Max(d, particles[i].duration);
			}
			return d;
		}
	}
}

/*
 * Plays a boss cut-scene when the player enters this object's trigger. OnEnable loads the
 * cut-scene prefab from Resources once and parents it under objectCG. OnTriggerEnter puts the
 * player into the CG state and starts every Animation in the prefab on its first clip. Update then
 * advances each clip sequence while the game runs and, once all have ended, marks the scene
 * finished and returns the player to the None state. Serialize and Deserialize save and restore
 * the trigger box and the cut-scene anchor.
 */
using UnityEngine;

public class ObstacleCG : MonoBehaviour
{
	private const string CGPath = "CG/BossCG";

	public int fieldID;

	private bool m_isRun;

	BossCG m_bossCG;

	public GameObject objectCG;

	private GameObject m_objctCG;

	private AnimaitonCG[] m_animationCG;

	private bool m_isFinish;

	public void OnEnable()
	{
		m_isRun = false;
		m_isFinish = false;
		if (objectCG == null)
			return;
		// The instance is kept across re-enables, so only the run flags reset; without objectCG
		// nothing is loaded and m_bossCG stays unset.
		if (m_objctCG == null)
		{
			m_objctCG = Instantiate(Resources.Load<GameObject>(CGPath));
			m_objctCG.transform.parent = objectCG.transform;
			m_objctCG.transform.localRotation = Quaternion.identity;
			m_objctCG.transform.localScale = Vector3.one;
			m_objctCG.transform.localPosition = Vector3.zero;

			m_bossCG = m_objctCG.GetComponent<BossCG>();
			m_bossCG.Reset();
		}
	}

	public bool isFinish
	{
		get
		{
			return m_isFinish;
		}
	}

	public void Update()
	{
		if (!m_isFinish)
		{
			if (Master.IsGameRun())
			{
				if (m_isRun)
				{
					//判断动画是否播放完成
					bool isFinishCG = true;
					// No early break: isPlay also counts down and switches clips, so every
					// sequence must be called each frame to keep advancing.
					for (int i = 0; i < m_animationCG.Length; i++)
					{
						if (m_animationCG[i].isPlay())
						{
							isFinishCG = false;
						}
					}
					if (isFinishCG)
					{
						m_isFinish = true;
						m_bossCG.Finish();
						PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.None, 0);
					}
				}
			}
		}
	}


	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
			return;
		// The cut-scene starts once per enable; further contacts are ignored until OnEnable clears
		// m_isRun.
		if (m_isRun)
			return;
		m_isRun = true;
		PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.CG, 0);
		m_bossCG.init();
		Animation[] anims = m_objctCG.GetComponentsInChildren<Animation>();
		m_animationCG = new AnimaitonCG[anims.Length];
		for (int i = 0; i < m_animationCG.Length; i++)
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			// Enumerating an Animation yields its AnimationStates, so the clip names are queued in
			// that order.
			foreach (AnimationState temp in anims[i])
			{
				list.Add(temp.name);
			}
			m_animationCG[i] = new AnimaitonCG();
			m_animationCG[i].animation = anims[i];
			m_animationCG[i].index = 0;
			m_animationCG[i].name = list.ToArray();
			m_animationCG[i].PlayByIndex(0);
		}
	}



	public ObstacleCGData Serialize()
	{
		ObstacleCGData data = new ObstacleCGData();
		data.fildId = fieldID;
		data.localPosition = transform.localPosition;
		data.localScale = transform.localScale;
		data.localRotation = transform.localRotation;
		BoxCollider collider = GetComponent<BoxCollider>();
		data.center = collider.center;
		data.size = collider.size;
		data.localPositionBoss = objectCG.transform.localPosition;
		data.localRotationBoss = objectCG.transform.localRotation;
		data.localScaleBoss = objectCG.transform.localScale;
		return data;
	}

	public void Deserialize(ObstacleCGData data)
	{
		gameObject.layer = LayerMask.NameToLayer("Obstacle");
		fieldID = data.fildId;
		transform.localPosition = data.localPosition;
		transform.localScale = data.localScale;
		transform.localRotation = data.localRotation;
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.center = data.center;
		collider.size = data.size;

		GameObject obj = new GameObject("CG位置");
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		objectCG = obj;
		// Called again because objectCG was only now created, so the cut-scene can be loaded under
		// it.
		OnEnable();
	}

	/// <summary>
	/// Plays an Animation's clips one after another by timing each clip itself.
	/// </summary>
	public class AnimaitonCG
	{
		public Animation animation;

		public string[] name;

		public int index;
		public float time;

		/// <summary>
		/// Counts down the current clip and moves to the next when its time runs out; returns true
		/// while a clip is running and false once the last one has ended, staying false afterwards.
		/// </summary>
		public bool isPlay()
		{
			if (index < name.Length)
			{
				if (time > 0)
				{
					time -= Time.deltaTime;
				}
				else
				{
					index++;
					if (index < name.Length)
					{
						PlayByIndex(index);
					}
					else
						return false;
				}
				return true;
			}
			else
				return false;
		}

		public void PlayByIndex(int index)
		{
			this.index = index;
			animation.Play(name[index]);
			// Play time is length divided by speed: a 2-second clip at speed 0.5 lasts 4 seconds.
			time = animation[name[index]].length / animation[name[index]].speed;

		}
	}
}

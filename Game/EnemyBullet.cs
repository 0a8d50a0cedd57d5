/*
 * Moves an enemy projectile toward a target and damages the player or an active protected NPC
 * within bombDis along z. Init picks a motion model by m_type, precomputes the motion values and
 * registers the bullet with EnemyManager. Update advances it only while the game is Running or
 * LevelComplete. In 抛物线 mode the bullet arcs under gravity and lands at the target after
 * totalTime. In 直线 mode it moves along ±z and hits on proximity. A hit plays bombParticle for
 * bombTime before the bullet unregisters and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;




public class EnemyBullet : UnityEngine.MonoBehaviour
{
	public enum TypeBullet
	{
		抛物线,
		直线
	}

	public UnityEngine.GameObject normalParticle;

	public UnityEngine.GameObject bombParticle;

	public float bombTime;

	public float bombDis;

	/// <summary>
	/// Apex of the 抛物线 arc, measured above the target; if the start is already at least this high,
	/// the bullet just falls from rest.
	/// </summary>
	public float height;

	public float gravity;

	private UnityEngine.Transform trans;

	private float curTime;

	public EnemyBullet.TypeBullet m_type;

	/// <summary>
	/// Computed by initParabola; initStraightLine leaves it as set, so it caps 直线 flight time.
	/// </summary>
	public float totalTime;

	private UnityEngine.Vector3 targetPos;

	/// <summary>
	/// Vertical speed in 抛物线 mode, recomputed by initParabola and reduced each frame; initial z
	/// speed in 直线 mode.
	/// </summary>
	public float startSpeed;

	public float accelerate;

	private float initVelocity;

	private int damage;

	private bool isHit;

	private UnityEngine.Vector3 m_vec3Direction;

	private float m_FspeedCurrent;

	/// <summary>
	/// Caches the transform used for the z-distance hit tests.
	/// </summary>
	private void Awake()
	{
		this.trans = base.transform;
	}

	private void initParabola(UnityEngine.Vector3 targetPos, int damage)
	{
		this.targetPos = targetPos;
		this.damage = damage;
		// num is how far the start sits above the target; num2 is the signed z distance still to
		// cover.
		float num = UnityEngine.Vector3.Dot(UnityEngine.Vector3.up, base.transform.position - targetPos);
		float num2 = UnityEngine.Vector3.Dot(UnityEngine.Vector3.forward, targetPos - base.transform.position);
		this.isHit = false;
		this.normalParticle.SetActive(true);
		CommonTools.PlayEffect(this.normalParticle);
		this.bombParticle.SetActive(false);
		if (num >= this.height)
		{
			this.totalTime = UnityEngine.Mathf.Sqrt(2f * num / this.gravity);
			this.startSpeed = 0f;
		}
		else
		{
			// This is the rise time to the apex plus the fall time from it; e.g. height 3, gravity
			// 10 and num 1 give startSpeed √40≈6.32 and totalTime ≈0.63+0.77≈1.41.
			this.totalTime = UnityEngine.Mathf.Sqrt(2f * this.height / this.gravity) + UnityEngine.Mathf.Sqrt(2f * (this.height - num) / this.gravity);
			this.startSpeed = UnityEngine.Mathf.Sqrt(2f * this.gravity * (this.height - num));
		}
		// Forward speed falls uniformly to zero exactly at totalTime, since initVelocity works out
		// to 2·num2/totalTime; num2 10 and totalTime 2 give accelerate -5 and initVelocity 10,
		// covering 10 units. The else branch mirrors this for a target behind.
		if (num2 > 0f)
		{
			this.accelerate = -(2f * num2 / (this.totalTime * this.totalTime));
			this.initVelocity = UnityEngine.Mathf.Sqrt(2f * -this.accelerate * num2);
		}
		else
		{
			this.accelerate = 2f * -num2 / (this.totalTime * this.totalTime);
			this.initVelocity = -UnityEngine.Mathf.Sqrt(2f * this.accelerate * -num2);
		}
	}

	private void initStraightLine(UnityEngine.Vector3 targetPos, int damage)
	{
		this.damage = damage;
		if (targetPos.z > base.transform.position.z)
		{
			this.m_vec3Direction = new UnityEngine.Vector3(0f, 0f, 1f);
		}
		else
		{
			this.m_vec3Direction = new UnityEngine.Vector3(0f, 0f, -1f);
		}
		this.m_FspeedCurrent = this.startSpeed;
		this.curTime = 0f;
		this.isHit = false;
	}

	public void Init(UnityEngine.Vector3 targetPos, int damage)
	{
		switch (this.m_type)
		{
			case EnemyBullet.TypeBullet.抛物线:
				this.initParabola(targetPos, damage);
				break;
			case EnemyBullet.TypeBullet.直线:
				this.initStraightLine(targetPos, damage);
				break;
		}
		// Paired with RemoveEnemyBullet in PlayBombEffect or on 直线 timeout.
		EnemyManager.instance.AddEnemyBullet(this);
	}

	private void Update()
	{
		if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
		{
			switch (m_type)
			{
				case EnemyBullet.TypeBullet.抛物线:
					this.UpdateParabola();
					break;
				case EnemyBullet.TypeBullet.直线:
					this.UpdateStraightLine();
					break;
			}
		}
	}

	private void UpdateStraightLine()
	{
		if (this.isHit)
		{
			return;
		}
		if (this.curTime < this.totalTime)
		{
			// Clamps the last step so the applied time sums to exactly totalTime; curTime still
			// grows by the full delta so the loop ends.
			float num = (this.curTime + UnityEngine.Time.deltaTime > this.totalTime) ? (this.totalTime - this.curTime) : UnityEngine.Time.deltaTime;
			this.curTime += UnityEngine.Time.deltaTime;
			base.transform.position += this.m_vec3Direction * (num * this.m_FspeedCurrent + 0.5f * num * num * this.accelerate);
			this.m_FspeedCurrent += this.accelerate * num;
			// The protected NPC test below still runs after a player hit, so both can be damaged
			// in one frame, but the bomb effect starts only once.
			if (UnityEngine.Mathf.Abs(this.trans.position.z - PlayerControl.Instance.trans.position.z) <= this.bombDis)
			{
				PlayerControl.Instance.OnHurt(base.transform, HurtType.普通受伤, this.damage);
				this.isHit = true;
				this.normalParticle.SetActive(false);
				this.bombParticle.SetActive(true);
				base.StartCoroutine("PlayBombEffect");
			}
			if (LevelModelManager.Instance.protectTrans && LevelModelManager.Instance.protectTrans.gameObject.activeSelf && UnityEngine.Mathf.Abs(this.trans.position.z - LevelModelManager.Instance.protectTrans.position.z) <= this.bombDis)
			{
				LevelModelManager.Instance.OnProtectedNpcHurt(this.damage);
				if (!this.isHit)
				{
					this.isHit = true;
					this.normalParticle.SetActive(false);
					this.bombParticle.SetActive(true);
					base.StartCoroutine("PlayBombEffect");
				}
			}
		}
		else
		{
			// Timed out without a hit, so it is removed at once with no explosion.
			this.isHit = true;
			EnemyManager.instance.RemoveEnemyBullet(this);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void UpdateParabola()
	{
		if (this.curTime < this.totalTime)
		{
			// Same final-step clamp; each axis uses exact constant-acceleration displacement so
			// frame rate does not move the landing point.
			float num = (this.curTime + UnityEngine.Time.deltaTime > this.totalTime) ? (this.totalTime - this.curTime) : UnityEngine.Time.deltaTime;
			this.curTime += UnityEngine.Time.deltaTime;
			float d = this.startSpeed * num - 0.5f * this.gravity * num * num;
			this.startSpeed -= this.gravity * num;
			float d2 = this.initVelocity * num + 0.5f * this.accelerate * num * num;
			this.initVelocity += this.accelerate * num;
			base.transform.position += UnityEngine.Vector3.up * d + UnityEngine.Vector3.forward * d2;
		}
		else if (!this.isHit)
		{
			this.isHit = true;
			this.normalParticle.SetActive(false);
			this.bombParticle.SetActive(true);
			base.StartCoroutine("PlayBombEffect");
			if (UnityEngine.Mathf.Abs(this.trans.position.z - PlayerControl.Instance.trans.position.z) <= this.bombDis)
			{
				PlayerControl.Instance.OnHurt(base.transform, HurtType.普通受伤, this.damage);
			}
			if (LevelModelManager.Instance.protectTrans && LevelModelManager.Instance.protectTrans.gameObject.activeSelf && UnityEngine.Mathf.Abs(this.trans.position.z - LevelModelManager.Instance.protectTrans.position.z) <= this.bombDis)
			{
				LevelModelManager.Instance.OnProtectedNpcHurt(this.damage);
			}
		}
	}

	/// <summary>
	/// Waits bombTime so the explosion can play before unregistering and destroying the bullet.
	/// </summary>
	private IEnumerator PlayBombEffect()
	{
		CommonTools.PlayEffect(this.bombParticle);
		yield return new UnityEngine.WaitForSeconds(this.bombTime);
		EnemyManager.instance.RemoveEnemyBullet(this);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}

/*
 * Slides the target camera sideways along world right according to the player's bounce state,
 * which LateUpdate reads while the game is Running. State 1 eases the offset toward near. State 2
 * eases it toward far after upDelay, and state 0 eases it back to zero after downDelay. The delays
 * apply only on the 1→2 and 2→0 changes. SetEffectData supplies all limits, speeds and
 * decelerations.
 */
using UnityEngine;

public class BounceCameraEffect : MonoBehaviour
{
    //设置参数属性
    //近处远处极限位置
	private float near;
	private float far;
	private float inSpeed;
	private float inAccelerate;
	private float outSpeed;
	private float outAccelerate;
	private float restoreSpeed;
	private float restoreAccelerate;
	private float upDelay;
	private float downDelay;

    //当前相机位置，已经是否在运动相关
	private float curOffset;
	private int preState = -1;
	private int curState = -1;

	private Vector3 m_originalPos;
    
	private float curDelay;

	public static BounceCameraEffect instance;
	public Transform target;

	void Awake() {
		m_originalPos = target.localPosition;
		instance = this;
	}

	void LateUpdate() {
		if(Master.GameState == GameState.Running){
			int state = PlayerControl.Instance.playerAction.GetBounceState();

			//相机process
			if (curState != state) {
				preState = curState;
				curState = state;
				if ( preState == 1 && curState == 2) {
					curDelay = upDelay;
				} else if (preState == 2 && curState == 0) {
					curDelay = downDelay;
				} else
					curDelay = 0;
			}

			if (curState == 0) {
				if (curOffset != 0) {
					if (curDelay > 0) {
						curDelay -= Time.deltaTime;
						return;
					}
					
					// Distance for this frame is v·dt + ½·a·dt², after which the speed shrinks by
					// a·dt. These speeds carry across frames and only SetEffectData sets them
					// again.
					float deltaDis = restoreSpeed * Time.deltaTime + 0.5f * restoreAccelerate * Time.deltaTime * Time.deltaTime;
					restoreSpeed -= restoreAccelerate * Time.deltaTime;
					curOffset = MoveTowards(curOffset, 0, deltaDis);
					// Position is rebuilt from the captured local rest position, converted through
					// the parent, plus the world-right offset, so error does not accumulate from
					// frame to frame.
					target.position = target.parent.TransformPoint(m_originalPos) + Vector3.right * curOffset;
				}
			} else if (curState == 1) {
				
				float deltaDis = inSpeed * Time.deltaTime + 0.5f * inAccelerate * Time.deltaTime * Time.deltaTime;
				inSpeed -= inAccelerate * Time.deltaTime;
				curOffset = MoveTowards(curOffset, near, deltaDis);
				target.position = target.parent.TransformPoint(m_originalPos) + Vector3.right * curOffset;
			} else if (curState == 2) {
				if (curDelay > 0) {
					curDelay -= Time.deltaTime;
					return;
				}
				float deltaDis = outSpeed * Time.deltaTime + 0.5f * outAccelerate * Time.deltaTime * Time.deltaTime;
				outSpeed -= outAccelerate * Time.deltaTime;
				curOffset = MoveTowards(curOffset, far, deltaDis);
				target.position = target.parent.TransformPoint(m_originalPos) + Vector3.right * curOffset;
			}
		}
		
	}

	/// <summary>
	/// Steps current toward target by the absolute step and stops at target, so a speed that has
	/// gone negative still moves toward it. For example 0 toward -2 by 0.5 gives -0.5, and -1.8
	/// toward -2 by 0.5 clamps to -2.
	/// </summary>
	float MoveTowards(float current, float target, float deltaDis) {
		if (current > target) {
			current -= Mathf.Abs(deltaDis);
			if (current < target)
				current = target;
		} else if (current < target) {
			current += Mathf.Abs(deltaDis);
			if (current > target)
				current = target;
		}

		return current;
	}

	//设置参数
	public void SetEffectData(BounceCameraEffectData data) {
		near = data.near;
		far = data.far;
		inSpeed = data.inSpeed;
		inAccelerate = data.inAccelerate;
		outSpeed = data.outSpeed;
		outAccelerate = data.outAccelerate;
		restoreSpeed = data.restoreSpeed;
		restoreAccelerate = data.restoreAccelerate;
		upDelay = data.upDelay;
		downDelay = data.downDelay;
	}
}

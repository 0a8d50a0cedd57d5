/*
 * Turns a player's visual effect GameObjects on and off. For most one-shot effects, a coroutine
 * started by name activates the object, waits for the length CommonTools.PlayEffect returns, then
 * hides it again. A show flag per effect tells the matching Stop method whether a run is live, so
 * each Show method stops any earlier run before restarting. Defend and attack buffs instead last
 * for a caller-given duration, feed the remaining fraction to GameRunUI's buff bar each frame, and
 * on ending zero TempDefend or TempAttack on the player's health. LateUpdate keeps the buff icons
 * at the bone found by InitIconPoint.
 */
using UnityEngine;
using System.Collections;

public class PlayerEffect : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened component.
    /// </summary>
    public static PlayerEffect instance;
    public GameObject pickUpEffect;
    public GameObject addBloodEffect;
    public GameObject defendEffect;//防御Buff效果
    public GameObject defendIconEffect;//防御Buff图标效果
    public GameObject attackEffect;//攻击Buff效果
    public GameObject attackIconEffect;//攻击Buff图标效果
    public GameObject angryEffect;//能量Buff效果
    public GameObject resurrectEffect;
	public GameObject[] endSkillEffect;
	public GameObject pushEffect; //推撞效果
	/// <summary>
	/// World-Z distance each icon moves away from iconPoint when both buff icons are on: attack
	/// goes forward, defend goes backward.
	/// </summary>
	public float effectIconOffset;
	public string iconBoneName = "iconEffect";
	/// <summary>
	/// Null until InitIconPoint finds the bone; until then LateUpdate and PlayDefend/PlayAttack
	/// skip icon positioning.
	/// </summary>
	private Transform iconPoint;

    /// <summary>
    /// Each flag is true only while its coroutine runs, so calling the matching Stop method on an
    /// idle effect does nothing.
    /// </summary>
    private bool showPickupEffect = false;
    private bool showAddBloodEffect = false;
    private bool showDefendEffect = false;
    private bool showAttackEffect = false;
    private bool showAngryEffect = false;
    private bool showRescurrectEffect = false;
    private bool showEndSkillEffect = false;
	/// <summary>
	/// Set from the showIcon argument of PlayDefend/PlayAttack and cleared when the buff ends;
	/// LateUpdate and ShowAttackDefendIconEffect read these even while the icons are hidden.
	/// </summary>
	private bool hasDefendIcon = false;
	private bool hasAttackIcon = false;
    /// <summary>
    /// Once SetDefendIconShown/SetAttackIconShown sets these, nothing here clears them, so
    /// GameRunUI.ShowBuff is no longer called for that buff.
    /// </summary>
    private bool isDefendIconEffectShow = false;
    private bool isAttackIconEffectShow = false;

    /// <summary>
    /// One-based index of the last end skill started, where 0 means none; StopEndSkillEffect uses
    /// it to find the object to hide.
    /// </summary>
    private int curEndSkillID = 0;
    /// <summary>
    /// Buff amounts stored so they can be passed on to GameRunUI.ShowBuff.
    /// </summary>
    private int defendAdd = 0;
    private int attackAdd = 0;

	void Awake()
	{
        instance = this;
	}

	public void InitIconPoint(Transform transform)
	{
		// The parameter hides Component.transform, so the search runs under the transform that is
		// passed in.
		iconPoint = CommonTools.FindChildByName(transform, iconBoneName);
	}

	void LateUpdate()
	{
		// Running after Update keeps the icons on the bone's final position for the frame. For
		// example, with effectIconOffset 0.5 and both icons on, attack sits at bone + (0,0,0.5)
		// and defend at bone - (0,0,0.5).
		if(iconPoint) {
			if(hasDefendIcon && hasAttackIcon) {
				//计算2个效果的坐标
				attackIconEffect.transform.position = iconPoint.position + Vector3.forward * effectIconOffset;
				defendIconEffect.transform.position = iconPoint.position - Vector3.forward * effectIconOffset;
			} else if(hasDefendIcon) {
				//直接设置坐标
				defendIconEffect.transform.position = iconPoint.position;
			} else if(hasAttackIcon) { 
				//直接设置坐标
				attackIconEffect.transform.position = iconPoint.position;
			}
		}
	}

    //停止所有特效表情
    public void StopAllEffects()
    {
        //停止捡特效果
        StopPickUpEffect();
        //停止战斗特效表情
        StopAddBloodEffect();
        //停止防御
        StopDefendEffect();
        //停止攻击
        StopAttackEffect();
        //停止愤怒
        StopAngryEffect();
		// Resurrect and end-skill effects are not stopped here.
		StopPushEffect();
    }

    //捡到道具特效展示
    public void ShowPickUpEffect()
    {
        if (pickUpEffect)
        {
			// Stopping first cancels a running coroutine, so the earlier run's timer cannot hide
			// the effect that is restarted here.
			StopPickUpEffect();
            // Started by name so that StopCoroutine(string) can cancel it later.
            StartCoroutine("PickUpEffectCoroutine");
        }
    }

    //捡到道具特效展示
    IEnumerator PickUpEffectCoroutine()
    {
        pickUpEffect.SetActive(true);

        // The returned length becomes the wait before the object is hidden again.
        float playEffectTime = CommonTools.PlayEffect(pickUpEffect);
        showPickupEffect = true;

        yield return new WaitForSeconds(playEffectTime);
        showPickupEffect = false;

        pickUpEffect.SetActive(false);

    }

    //停止捡到道具特效展示
    void StopPickUpEffect()
    {
        if (showPickupEffect)
        {
            showPickupEffect = false;

            pickUpEffect.SetActive(false);
            StopCoroutine("PickUpEffectCoroutine");
        }
    }

    //战斗加血特效表情
    public void ShowAddBloodEffect()
    {
        if (addBloodEffect)
        {
			StopAddBloodEffect();
            StartCoroutine("AddBloodEffectCoroutine");
        }
    }

    //战斗加血特效表情
    IEnumerator AddBloodEffectCoroutine()
    {
        float playEffectTime = PlayAddBlood();
        showAddBloodEffect = true;
        yield return new WaitForSeconds(playEffectTime);
        showAddBloodEffect = false;
        addBloodEffect.SetActive(false);

    }

	//播放战斗加血特效表情
	public float PlayAddBlood()
	{
		// Returns 0 when no effect is assigned. When called directly rather than through the
		// coroutine, nothing here hides the object afterwards.
		if(addBloodEffect) {
			addBloodEffect.SetActive(true);
			return CommonTools.PlayEffect(addBloodEffect);			
		}
		return 0f;
	}

    //停止战斗加血特效表情
    void StopAddBloodEffect()
    {
        if (showAddBloodEffect)
        {
            showAddBloodEffect = false;
            addBloodEffect.SetActive(false);
            StopCoroutine("AddBloodEffectCoroutine");
        }
    }

    //防御特效
    public void ShowDefendEffect(float duration, int defendAdd)
    {
		StopDefendEffect();
        this.defendAdd = defendAdd;
        // The duration travels as the coroutine argument, and starting by name lets
        // StopDefendEffect halt the coroutine.
        StartCoroutine("DefendEffectCoroutine", duration);
    }

    IEnumerator DefendEffectCoroutine(float duration)
    {
        showDefendEffect = true;
        PlayDefend(true);
        float time = 0;
        // Time grows by frame time and is clamped to duration, so the last bar value is exactly 0.
        // For example, with duration 10, the bar shows 0.75 after 2.5 s. A duration of 0 or less
        // skips the loop and ends the buff at once.
        while (time < duration)
        {
            time += Time.deltaTime;
            if (time > duration) time = duration;
            // The bar is skipped once SetDefendIconShown has been called, since that flag is never
            // cleared here.
            if(GameRunUI.instance && !isDefendIconEffectShow) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.DEFENSE, 1.0f - time / duration, defendAdd);
            // Yielding an int resumes on the next frame, just as yield return null does.
            yield return 1;
        }
        showDefendEffect = false;

        if (defendEffect) defendEffect.SetActive(false);

		if(defendIconEffect) {
			defendIconEffect.SetActive(false);
			hasDefendIcon = false;
		}

		// Clears the temporary defence granted for the buff, which requires PlayerControl.Instance
		// and its shipsContrl.healthy chain to be set.
		PlayerControl.Instance.shipsContrl.healthy.TempDefend = 0;
    }

	public float PlayDefend(bool showIcon)
	{
		float playEffectTime = 0;
		if (defendEffect) {
			defendEffect.SetActive(true);
			playEffectTime = CommonTools.PlayEffect(defendEffect);
		}
		if(defendIconEffect) {
			// When showIcon is false, the icon's active state is left alone, but hasDefendIcon
			// becomes false, so LateUpdate stops moving it.
			if(showIcon) { 
				defendIconEffect.SetActive(true);
				// Places the icon at the bone at once; without iconPoint it stays where it was.
				if(iconPoint)
					defendIconEffect.transform.position = iconPoint.position;
			}
			hasDefendIcon = showIcon;
		}
		return playEffectTime;
	}

    void StopDefendEffect()
    {
        if (showDefendEffect)
        {
            showDefendEffect = false;

            if (defendEffect) defendEffect.SetActive(false);

			if(defendIconEffect) {
				defendIconEffect.SetActive(false);
				hasDefendIcon = false;
			}

			PlayerControl.Instance.shipsContrl.healthy.TempDefend = 0;

            // A fraction of 0 empties the UI bar when the buff is cut short before its duration
            // ends.
            if (GameRunUI.instance && !isDefendIconEffectShow) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.DEFENSE, 0, defendAdd);
            StopCoroutine("DefendEffectCoroutine");
        }
    }

    //boss的防御图标特效播放还是使用他自己的 播报时使用角色的特效图标
    public void SetDefendIconShown()
    {
        isDefendIconEffectShow = true;
    }

    //攻击特效
    public void ShowAttackEffect(float duration, int attackAdd)
    {
        StopAttackEffect();
        this.attackAdd = attackAdd;
        StartCoroutine("AttackEffectCoroutine", duration);
    }

    IEnumerator AttackEffectCoroutine(float duration)
    {
        showAttackEffect = true;
        // Follows the same pattern as the defend coroutine: effect and icon on, bar updated per
        // frame, then cleanup and TempAttack reset.
        PlayAttack(true);

        float time = 0;
        while (time < duration)
        {
            time += Time.deltaTime;
            if (time > duration) time = duration;
            if(GameRunUI.instance && !isAttackIconEffectShow) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.ATTACK, 1.0f - time / duration, attackAdd);
            yield return 1;
        }
        showAttackEffect = false;

        if (attackEffect) attackEffect.SetActive(false);

		if(attackIconEffect) {
			attackIconEffect.SetActive(false);
			hasAttackIcon = false;
		}

		PlayerControl.Instance.shipsContrl.healthy.TempAttack = 0;
    }

	public float PlayAttack(bool showIcon)
	{
		float playEffectTime = 0;
		if (attackEffect) {
			attackEffect.SetActive(true);
			playEffectTime = CommonTools.PlayEffect(attackEffect);
		}

		if(attackIconEffect) {
			if(showIcon) { 
				attackIconEffect.SetActive(true);
				if(iconPoint)
					attackIconEffect.transform.position = iconPoint.position;
			}
			// Records whether the attack icon is meant to be visible; LateUpdate positions it only
			// while this is true.
			hasAttackIcon = showIcon;
		}
		return playEffectTime;
	}
    
    void StopAttackEffect()
    {
        if (showAttackEffect)
        {
            showAttackEffect = false;

            if (attackEffect) attackEffect.SetActive(false);

			if(attackIconEffect) {
				attackIconEffect.SetActive(false);
				hasAttackIcon = false;
			}

			PlayerControl.Instance.shipsContrl.healthy.TempAttack = 0;
			

            // A fraction of 0 empties the attack bar on an early stop.
            if (GameRunUI.instance && !isAttackIconEffectShow) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.ATTACK, 0, attackAdd);
            StopCoroutine("AttackEffectCoroutine");
        }
    }

    //boss的攻击图标特效播放还是使用他自己的 播报时使用角色的特效图标
    public void SetAttackIconShown()
    {
        isAttackIconEffectShow = true;
    }

    //能量充满特效
    public void ShowAngryEffect()
    {
        if (angryEffect)
        {
			StopAngryEffect();
            StartCoroutine("AngryEffectCoroutine");
        }
    }

    //能量充满特效
    IEnumerator AngryEffectCoroutine()
    {
        // PlayAngry also returns 0 with no effect, though ShowAngryEffect only starts this
        // coroutine when angryEffect is set.
        float playEffectTime = PlayAngry();
        showAngryEffect = true;
        yield return new WaitForSeconds(playEffectTime);
        showAngryEffect = false;
        angryEffect.SetActive(false);
    }

	//播放能量充满特效
	public float PlayAngry()
	{
		if(angryEffect) {
			angryEffect.SetActive(true);
			return CommonTools.PlayEffect(angryEffect);
		}
		return 0f;
	}

    //停止能量充满特效
    void StopAngryEffect()
    {
        if (showAngryEffect)
        {
            showAngryEffect = false;
            angryEffect.SetActive(false);
            StopCoroutine("AngryEffectCoroutine");
        }
    }

    //复活假死特效
    public void ShowResurrectEffect()
    {
        if (resurrectEffect)
        {
			StopResurrectEffect();
            StartCoroutine("ResurrectEffectCoroutine");
        }
    }

    IEnumerator ResurrectEffectCoroutine()
    {
        resurrectEffect.SetActive(true);

        float playEffectTime = CommonTools.PlayEffect(resurrectEffect);
        showRescurrectEffect = true;

        yield return new WaitForSeconds(playEffectTime);
        showRescurrectEffect = false;
        resurrectEffect.SetActive(false);
    }

    //停止复活
    void StopResurrectEffect()
    {
        if (showRescurrectEffect)
        {
            showRescurrectEffect = false;
            resurrectEffect.SetActive(false);

            StopCoroutine("ResurrectEffectCoroutine");
        }
    }

	//终结技
	public void ShowEndSkillEffect(int endSkillID)
	{
		// IDs are one-based, so ID 1 plays endSkillEffect[0]. Zero, negative and out-of-range IDs
		// are ignored, as are null slots, and a running end skill is left alone in that case.
		if(endSkillID > 0&&endSkillID<=endSkillEffect.Length&&endSkillEffect[endSkillID-1]!=null)
		{
			StopEndSkillEffect();
			curEndSkillID = endSkillID;
			// The coroutine receives the zero-based index.
			StartCoroutine("EndSkillEffectCoroutine",endSkillID-1);
		}

	}
    IEnumerator EndSkillEffectCoroutine(int id)
    {
        endSkillEffect[id].SetActive(true);


		float playEffectTime = CommonTools.PlayEffect(endSkillEffect[id]);
		showEndSkillEffect = true;
        yield return new WaitForSeconds(playEffectTime);
		showEndSkillEffect = false;
		endSkillEffect[id].SetActive(false);
    }

	void StopEndSkillEffect()
	{
		// Because curEndSkillID holds the last skill started, the object hidden here is the one
		// the running coroutine showed.
		if(showEndSkillEffect &&curEndSkillID>0)
		{
			showEndSkillEffect = false;
			endSkillEffect[curEndSkillID-1].SetActive(false);
			StopCoroutine("EndSkillEffectCoroutine");
		}
	}

    /// <summary>
    /// Only deactivates the icons. hasAttackIcon/hasDefendIcon stay as they are, so
    /// ShowAttackDefendIconEffect restores just the icons whose buff is still active.
    /// </summary>
    public void HideAttackDefendIconEffect()
    {
        if (attackIconEffect) attackIconEffect.SetActive(false);
        if (defendIconEffect) defendIconEffect.SetActive(false);
    }

    public void ShowAttackDefendIconEffect()
    {
        if (attackIconEffect && !attackIconEffect.activeSelf && hasAttackIcon)
        {
            attackIconEffect.SetActive(true);
        }

        if (defendIconEffect && !defendIconEffect.activeSelf && hasDefendIcon)
        {
            defendIconEffect.SetActive(true);
        }

    }

	//推撞时的效果
	public void ShowPushEffect()
	{
		// No coroutine times this effect, and the length from PlayEffect is discarded; the effect
		// stays active until StopPushEffect or StopAllEffects.
		if(pushEffect)
		{
			pushEffect.SetActive(true);
			CommonTools.PlayEffect(pushEffect);
		}
	}


	public void StopPushEffect()
	{
		if(pushEffect)
		{
			pushEffect.SetActive(false);
		}
	}

}

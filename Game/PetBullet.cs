/*
 * A pet's projectile that flies to a target, deals damage on arrival unless the target has died,
 * then plays an optional bomb effect before destroying itself. StartShoot aims it at a level
 * enemy, and StartPKShoot aims it at the opposing side in PK mode; one of them must run before
 * LateUpdate moves it.
 */
using UnityEngine;
using System.Collections;

public class PetBullet : MonoBehaviour {

	public float speed;

	public GameObject normalParticle;
	public GameObject bombParticle;
	public float bombTime;
    private EnemyBase enemy;
    private Transform enemyTarget;

    private Renderer enemyRenderer;

    private Vector3 startPos;
    private Vector3 target;

    private bool isEnemyDead;
    private bool isHitObject;
    private bool shooterIsPlayer;
    private int attack;
    public void StartShoot(EnemyBase enemy,Transform enemyTarget)
    {
        this.enemy = enemy;
        this.enemyTarget = enemyTarget;
        enemyRenderer = enemy.GetComponentInChildren<Renderer>();

        startPos = transform.position;

        isEnemyDead = false;

        normalParticle.SetActive(true);
        if (bombParticle) 
            bombParticle.SetActive(false);

        isHitObject = false;
    }
    /// <summary>
    /// In PK mode isPlayer implies the target: a player's bullet hits PKAIControl, and the
    /// opponent's bullet hits the player.
    /// </summary>
    public void StartPKShoot(bool isPlayer, int attack)
    { 
        shooterIsPlayer = isPlayer;
        this.attack = attack;
        startPos = transform.position;

        isEnemyDead = false;

        normalParticle.SetActive(true);
        if (bombParticle)
            bombParticle.SetActive(false);

        isHitObject = false;
    }

	void LateUpdate ()
	{
		if(GameControl.instance!=null && GameControl.instance.isPKMode==true)
		{
			// A PK finishing move on either side removes the bullet at once and stops any running
			// bomb effect.
			if(PKAIControl.Instance.curPKAIState == PKAIState.PK终结技施展 || PlayerControl.Instance.playerAction.curState == PlayerAction.ActionState.PKFinishAction){
				StopCoroutine("PlayBombEffect");
				Destroy(gameObject);
				return;
			}
		}
        // Outside Running and LevelComplete the bullet stays frozen in place.
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            if (isHitObject)
                return;
            // Once the target is dead, target stops updating. The bullet still flies to the last
            // point but deals no damage.
            if (!isEnemyDead)
            {
                if (GameControl.instance != null && GameControl.instance.isPKMode == true)
                {
                    isEnemyDead = shooterIsPlayer ? PKAIControl.Instance.curHP == 0 : PlayerControl.Instance.shipsContrl.healthy.HealthyValue == 0;
                    // Aims one unit above the target side's transform.
                    target = shooterIsPlayer ? PKAIControl.Instance.trans.position + Vector3.up : PlayerControl.Instance.trans.position + Vector3.up;
                }
                else {
                    isEnemyDead = enemy.CheckDead();
                    target = enemy.GetShootPosition(enemyTarget);
                }
                
            }

            // The Lerp fraction speed·dt/distance moves the bullet speed·dt units straight toward
            // target. With speed 20, dt 0.02 and distance 4 the fraction is 0.1, so the bullet
            // moves 0.4 units this frame. Lerp clamps fractions above 1 onto target.
            transform.position = Vector3.Lerp(transform.position, target, speed * Time.deltaTime / Vector3.Distance(transform.position, target));

            if (Vector3.Distance(transform.position, target) < 0.1f)
            {
                if (!isEnemyDead)
                {
                    if (GameControl.instance != null && GameControl.instance.isPKMode == true)
                    {
                        if (shooterIsPlayer)
                        {
                            // Damage is the attack of the pet that fired the bullet.
                            PKAIControl.Instance.OnHurtBullet(attack);
                        }
                        else {
                            PlayerControl.Instance.OnHurtBullet(attack);
                        }
                    }
                    else {
                        // Damage here is the attack of PetControl.instance's PetAction.
                        enemy.OnHurtBullet(enemyTarget, PetControl.instance.petAction.attack);
                    }
                }

                HitObject();
            }
        }
    }

	void HitObject()
	{
        // This guard starts the effect only once, even if the bullet stays within range.
        if (!isHitObject)
        {
            isHitObject = true;
            if (bombParticle)
            {
                bombParticle.SetActive(true);
                normalParticle.SetActive(false);
                // Started by name so that StopCoroutine("PlayBombEffect") in LateUpdate can stop
                // it.
                StartCoroutine("PlayBombEffect");
            }
            else
                Destroy(gameObject);
        }
	}

	IEnumerator PlayBombEffect()
	{
		CommonTools.PlayEffect(bombParticle);
		yield return new WaitForSeconds(bombTime);
		Destroy(gameObject);
	}
}

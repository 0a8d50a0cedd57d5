/*
 * Drops a fireball model straight down from a given height under constant gravity, optionally
 * after a delay, then plays a landing effect and removes itself. The spawner calls Init with
 * height, damage and a removal callback. Update then runs the delay countdown, the fall and the
 * landing in that order, and isHit makes the landing happen once. A Player-tagged collider
 * entering the trigger takes the damage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 火球对象
/// </summary>
public class BossFireBall : MonoBehaviour
{
    #region InEditor
    public GameObject model = null; //模型
    public GameObject warnEffect = null; //火球警示特效 在初始化中启用
    public GameObject hitEffect = null; //火球落地时的特效

    public float delay = 0f;        //下落延迟
    
    /// <summary>
    /// Only the magnitude is used, because Init replaces it with its absolute value before
    /// computing the fall time.
    /// </summary>
    public float gravity;    //重力加速度
    #endregion

    #region Declaration
    private float height = 0f;          //抛出高度
    private int damage = 0;             //伤害

    private float curDelay = 0f;        //当前下落延迟
    private float curTime = 0f;         //当前飞行时间
    
    private float totalTime = 0f;       //当前飞行总时间
    private float startSpeed = 0f;      //初速度

    private bool isHit = false;         //是否已经击中道路 终止速度方向计算

    private RemoveBossFireBall removeFireBallEvt = null;
    public delegate void RemoveBossFireBall(GameObject fireBall);
    #endregion

    public void Init(float height, int damage, RemoveBossFireBall removeFireBallEvt){
        this.height = height;
        this.damage = damage;

        this.removeFireBallEvt = removeFireBallEvt;
        
        // With a delay the model stays hidden and unraised here, and Update raises it by height
        // once the delay has elapsed.
        bool isDelayed = (this.delay > 0f);
        model.SetActive(!isDelayed);
        if(hitEffect)
            hitEffect.SetActive(false);

        if(warnEffect)
            warnEffect.SetActive(true);

        if (!isDelayed){
            model.transform.position += Vector3.up * height;
        }

        curDelay = 0f;

        // 初始化重力
        gravity = Mathf.Abs(gravity);

        curTime = 0f;
        // Fall time from rest under constant gravity is t = sqrt(2h/g), so height 20 and gravity
        // 10 give 2 seconds.
        totalTime = Mathf.Sqrt(2 * height / gravity);
        isHit = false;
    }

    void Update(){

        if (Master.GameState == GameState.Pause)
            return;
        
        if (isHit) // 以击中道路中心
            return;

        if(curDelay < delay){   //延迟下落
            curDelay += Time.deltaTime;

            if(curDelay >= delay){
                model.SetActive(true);
                model.transform.position += Vector3.up * height;
            }
            
        }else{                  //下落到地面
            
            if(curTime < totalTime){

                // The last step is clamped to the time left. Starting from startSpeed zero, the
                // summed displacement then equals 0.5·g·totalTime², which is exactly height, so
                // the model lands on the ground.
                float delta = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
                curTime += Time.deltaTime;
                model.transform.position -= Vector3.up * (startSpeed * delta + 0.5f * gravity * delta * delta);
                startSpeed += gravity * delta;
                
            }else{

                isHit = true;
                if (hitEffect){
                    model.SetActive(false);
                    hitEffect.SetActive(true);
                        
                    if (MusicManager.instance != null)
                    {
                        MusicManager.instance.PlayFireBall(MusicManager.FireBall.Exless);
                    }

                    // The coroutine is started by name, so renaming PlayHitEffect breaks this
                    // call.
                    StartCoroutine("PlayHitEffect");
                }else{
                    DestroySelf();
                }
            }
        }

    }


    IEnumerator PlayHitEffect(){
        float delayTime = CommonTools.PlayEffect(hitEffect);
        yield return new WaitForSeconds(delayTime);
        DestroySelf();
    }

    void OnTriggerEnter(Collider collider){
        if(collider.CompareTag("Player")){
            PlayerControl.Instance.OnHurt(transform, HurtType.普通受伤, damage);
        }
    }
    
    /// <summary>
    /// 销毁火球
    /// </summary>
    private void DestroySelf(){
        // The callback is invoked without a null check, so Init must have supplied one; calling it
        // before Destroy lets the owner drop its reference first.
        removeFireBallEvt(gameObject);
        Destroy(gameObject);
    }
}

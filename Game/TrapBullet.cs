/*
 * Moves a projectile along a ballistic arc from its spawn point to the player's current height and
 * x position, then swaps its model for a hit effect and destroys itself when that effect's time
 * runs out. Init must run first: it solves for the flight time and fixes the horizontal speeds,
 * which Update then integrates frame by frame.
 */
using UnityEngine;

public class TrapBullet : MonoBehaviour {
    public GameObject modelEffect;
    public GameObject hitEffect;
    public float startSpeed;
    public float gravity;
    
    float offset;
    float attack;
    float height;
    /// <summary>
    /// Holds the flight time, then is reused as the hit effect's duration.
    /// </summary>
    float totalTime;
    Vector3 speed = new Vector3();
    float curTime;
    Vector3 moveOffset = new Vector3();

    HurtType hurtType;
    bool isHit = false;

    public void Init(float offset,float attack,HurtType hurtType) {
        if (modelEffect && hitEffect) {
            modelEffect.SetActive(true);
            hitEffect.SetActive(false);
        }
        
        this.offset = offset;
        this.attack = attack;
        this.hurtType = hurtType;
        speed.y = startSpeed;
        curTime = 0;
        isHit = false;
        height = PlayerControl.Instance.trans.position.y - transform.position.y;
        // Forcing gravity negative lets a positive startSpeed rise and fall back. The serialized
        // field itself is flipped, so repeated Init calls keep it negative.
        if (gravity > 0)
            gravity *= -1;
        totalTime = GetTotalTime(startSpeed, gravity, height);
        // Horizontal speeds are constant: with offset 6 and totalTime 2, z moves at 3 units per
        // second.
        speed.z = offset / totalTime;
        speed.x = ((PlayerControl.Instance.trans.position.x - transform.position.x) / totalTime);
    }

    private float GetTotalTime(float startSpeed,float gravity,float height) {
        // Solves height = startSpeed*t + 0.5*gravity*t² for t. With startSpeed 10, gravity -10 and
        // height -5, the roots are -0.41 and 2.41, so 2.41 is returned.
        // A target above the arc's peak is treated as the peak, so the bullet lands at the top of its arc.
        float root = Mathf.Sqrt(Mathf.Max(0f, startSpeed * startSpeed + 2 * gravity * height));
        float totalTime1 = (-startSpeed + root) / gravity;
        float totalTime2 = (-startSpeed - root) / gravity;
        if (totalTime1 < 0)
            return totalTime2;
        else if (totalTime2 < 0)
            return totalTime1;
        else if(totalTime1 >= 0 && totalTime2 >= 0)
            return Mathf.Min(totalTime1, totalTime2);
        
        // Reached only when an input value is NaN.
        return 0;
    }

    void Update() {
        // While paused, flight freezes but the hit effect's timer keeps counting.
        if (Master.GameState == GameState.Pause)
        {
            if (isHit && curTime < totalTime)
                curTime += Time.deltaTime;
            return;
        }
            
        if (!isHit) {
            
            if(curTime < totalTime)
            {
                // The last step is clipped to the remaining time so the bullet ends exactly at the
                // arc's end.
                float timeDis = (curTime + Time.deltaTime <= totalTime) ? Time.deltaTime : (totalTime - curTime);
                curTime += Time.deltaTime;

                moveOffset.x = speed.x * timeDis;
                moveOffset.z = speed.z * timeDis;
                // Exact displacement under constant acceleration, so the path does not depend on
                // frame rate.
                moveOffset.y = speed.y * timeDis + 0.5f * gravity * timeDis * timeDis;

                speed.y += gravity * timeDis;

                transform.position += moveOffset;

                if(curTime >= totalTime)
                {
                    isHit = true;
                    // Without both effects, curTime already exceeds totalTime, so the next frame
                    // destroys the bullet.
                    if (modelEffect && hitEffect) {
                        modelEffect.SetActive(false);
                        hitEffect.SetActive(true);
                        curTime = 0;
                        totalTime = CommonTools.PlayEffect(hitEffect);
                    }
                }
            }
            
        } else {
            if (curTime < totalTime) {
                curTime += Time.deltaTime;
            } else {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // Damage applies on every trigger entry, whether or not the bullet has already landed.
            PlayerControl.Instance.OnHurt(transform, hurtType, attack);
        }
    }
}

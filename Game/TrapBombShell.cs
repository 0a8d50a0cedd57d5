/*
 * Drops a bomb by free fall and then plays its blast before destroying it. Init sets up the fall.
 * Update moves the bomb on each frame that is not paused, then switches it to the blast phase. The
 * player touching it is hurt in either phase.
 */
using UnityEngine;

/// <summary>
/// A bomb dropped by TrapPlaneDropBomb: falls from its height above the player's level (already late by
/// the time given), then shows its blast and goes. The player touching it is hurt.
/// </summary>
public class TrapBombShell : MonoBehaviour
{
    public GameObject modelEffect;
    public GameObject hitEffect;
    public float gravity = 20f;

    int attack;
    HurtType hurtType;
    float startY;
    float curTime;
    float totalTime;
    bool isHit;

    public void Init(int attack, float height, float deltaTime, HurtType hurtType)
    {
        this.attack = attack;
        this.hurtType = hurtType;
        startY = transform.position.y;
        // Starting the clock at deltaTime lets a bomb dropped late catch up on its fall.
        curTime = deltaTime;
        // The fall time comes from h = g·t²/2. For example, height 10 with gravity 20 gives
        // sqrt(1) = 1 second. A negative height counts as 0, so the bomb lands at once.
        totalTime = Mathf.Sqrt(2f * Mathf.Max(height, 0f) / gravity);
        isHit = false;
        if (modelEffect && hitEffect)
        {
            modelEffect.SetActive(true);
            hitEffect.SetActive(false);
        }
    }

    void Update()
    {
        if (Master.GameState == GameState.Pause) return;
        curTime += Time.deltaTime;
        if (!isHit)
        {
            // Clamping t keeps the bomb from dropping past height below startY on its landing
            // frame.
            float t = Mathf.Min(curTime, totalTime);
            Vector3 pos = transform.position;
            pos.y = startY - 0.5f * gravity * t * t;
            transform.position = pos;
            if (curTime >= totalTime)
            {
                isHit = true;
                curTime = 0;
                // If either effect is missing, totalTime stays 0 and the bomb is destroyed on the
                // next frame.
                totalTime = 0;
                if (modelEffect && hitEffect)
                {
                    modelEffect.SetActive(false);
                    hitEffect.SetActive(true);
                    totalTime = CommonTools.PlayEffect(hitEffect);
                }
            }
        }
        else if (curTime >= totalTime)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
            PlayerControl.Instance.OnHurt(transform, hurtType, attack);
    }
}

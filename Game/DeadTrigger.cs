/*
 * When a collider tagged Player enters this trigger, it dispatches a fall death event and moves
 * the player to a revive point stored relative to this object.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    public Vector3 resurrectPosition;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetDeathEvent(DeathType.掉落死亡));

            if (PlayerControl.Instance != null)
            {
                PlayerControl.Instance.trans.position = GetResurrectPosition();
            }
        }
    }

    public Vector3 GetResurrectPosition()
    {
        // The local offset is rotated and then moved by this object, ignoring scale: with a 90° y
        // rotation, offset (1,0,0) lands at (0,0,-1) from the position.
        return transform.rotation * resurrectPosition + transform.position;
    }
}

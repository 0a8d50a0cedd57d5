/*
 * Subscribes five handler methods to GameEventDispatcher in Awake and unsubscribes the same five
 * in OnDestroy. Each event key is the ToString text of a CHARACTER_EVENT member. Only
 * OnCharacterGetObstacle has a body: it returns unless the game is Running, then reads the player
 * control and type from the event.
 */
using UnityEngine;

public class CharacterEventReceiver : MonoBehaviour {

    public void Awake()
    {

        GameEventDispatcher.addListener(CHARACTER_EVENT.CHARACTER_GET_OBSTACLE_EVT.ToString(), OnCharacterGetObstacle);
        GameEventDispatcher.addListener(CHARACTER_EVENT.CHARACTER_DIE_EVT.ToString(), OnCharacterDie);
        GameEventDispatcher.addListener(CHARACTER_EVENT.CHARACTER_RESURRECTION_EVT.ToString(), OnResurrection);
        GameEventDispatcher.addListener(CHARACTER_EVENT.CHARACTER_GET_HURT_EVT.ToString(), OnCharacterHurt);
        GameEventDispatcher.addListener(CHARACTER_EVENT.CHARACTER_GET_DEATH_EVT.ToString(), OnCharacterDeath);
    }

    public void OnDestroy()
    {
        // Removal passes the same string keys and method groups used in Awake, so each listener
        // added there is the one taken off when the object is destroyed.
        GameEventDispatcher.removeListener(CHARACTER_EVENT.CHARACTER_GET_OBSTACLE_EVT.ToString(), OnCharacterGetObstacle);
        GameEventDispatcher.removeListener(CHARACTER_EVENT.CHARACTER_DIE_EVT.ToString(), OnCharacterDie);
        GameEventDispatcher.removeListener(CHARACTER_EVENT.CHARACTER_RESURRECTION_EVT.ToString(), OnResurrection);
        GameEventDispatcher.removeListener(CHARACTER_EVENT.CHARACTER_GET_HURT_EVT.ToString(), OnCharacterHurt);
        GameEventDispatcher.removeListener(CHARACTER_EVENT.CHARACTER_GET_DEATH_EVT.ToString(), OnCharacterDeath);
    }

    public void OnCharacterDeath(object obj, GameEvent gameEvent)
    {
    }

    public void OnCharacterGetObstacle(object obj, GameEvent evt)
    {
        if (Master.GameState != GameState.Running)
            return;

        // The as-cast yields null for any other event type, and reading playerControl from that
        // null throws NullReferenceException, so this key must only carry
        // CharacterGetObstacleEvent instances.
        PlayerControl characterCtrl = (evt as CharacterGetObstacleEvent).playerControl;
        int type = (evt as CharacterGetObstacleEvent).type;
    }

    public void OnCharacterDie(object obj, GameEvent gameEvent)
    {

    }



    public void OnResurrection(object obj, GameEvent gameEvent)
    {
    }

    public void OnCharacterHurt(object obj, GameEvent gameEvent)
    {
    }

}

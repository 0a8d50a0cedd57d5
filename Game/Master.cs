/*
 * Holds the game's mode and state as static values shared by every script. Assigning the GameState
 * property also turns multi-touch on only while Running. SetState changes the state without
 * touching multi-touch.
 */
using UnityEngine;

public class Master : MonoBehaviour
{
	public static bool isLevelMode;

	public static GameMode gameMode = GameMode.NormalRun;
	public static GameMode preGameMode = GameMode.None;

	private static GameState gameState = GameState.None;
	public static GameState preGameState = GameState.Pause;

	public static bool showXiaobai = false;
	public static bool showMonkey = false;

    public static void SetState(GameState state)
    {
        gameState = state;
    }

    public static void SetPreState(GameState state)
    {
        preGameState = state;
    }

	public static bool IsGameRun()
	{
		return gameState == GameState.Running;
	}

    public static GameState GameState
    {
        get { return gameState; }
        set
        {
            gameState = value;
            // Multi-touch is allowed only in Running state.
            Input.multiTouchEnabled = gameState == GameState.Running;
        }
    }

    public static GameState PreGameState
    {
        get
        {
            HowinLog.Log("get preGameState:" + preGameState);
            return preGameState;
        }

        set
        {
            // Logs the value being replaced, not the new one.
            HowinLog.Log("set preGameState:" + preGameState);
            preGameState = value;
        }
    }

	
}

/*
 * Holds one static player Transform slot, which is null until code assigns it.
 */
using UnityEngine;

public class GameData
{
    public static Transform playerTrans = null;
}

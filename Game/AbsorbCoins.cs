/*
 * Unity component that only exposes one integer field, activeDis, for the Inspector.
 */
using UnityEngine;

public class AbsorbCoins : MonoBehaviour
{
    public int activeDis;
}

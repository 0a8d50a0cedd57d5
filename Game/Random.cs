/*
 * Serializable min/max ranges that return a random value; the float version includes both ends,
 * and the int version adds 1 to max so max is included (1..3 calls Range(1, 4)).
 */
using UnityEngine;

[System.Serializable]
public class FloatRandom
{
    public float min;
    public float max;
    public float GetValue()
    {
        return Random.Range(min, max);
    }
}

[System.Serializable]
public class IntRandom
{
    public int min;
    public int max;
    public int GetValue()
    {
        return Random.Range(min, max + 1);
    }

}

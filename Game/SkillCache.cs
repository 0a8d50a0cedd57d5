/*
 * Holds how many instances initCache creates for a prefab.
 */
using UnityEngine;

public class SkillCache : MonoBehaviour
{
    public int number = 1;
}

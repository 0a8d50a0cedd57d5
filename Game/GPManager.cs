/*
 * Keeps this object across scene loads and initializes GMGSDK with a GPSDKCallback.
 */
using UnityEngine;

public class GPManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        GMGSDK.Init(new GPSDKCallback());
    }
}

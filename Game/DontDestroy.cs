/*
 * Keeps the attached game object alive across scene loads, starting from Awake.
 */
using UnityEngine;

class DontDestroy : MonoBehaviour {
    void Awake() {
        Object.DontDestroyOnLoad(gameObject);
    }
}

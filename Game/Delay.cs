using UnityEngine;

public partial class Delay : MonoBehaviour {
    public Delay() {
        delayTime = 1f;
    }

    private void OnEnable() {
        if (!start) {
            gameObject.SetActive(false);
            Invoke("DelayFunc", delayTime);
            // Set after SetActive(false), since that call runs OnDisable, which clears the flag;
            // re-enabling then skips hiding.
            start = true;
        }
    }

    private void OnDisable() {
        start = false;
    }

    private void DelayFunc() {
        gameObject.SetActive(true);
    }
}

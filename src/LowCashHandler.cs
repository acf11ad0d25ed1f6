/*
 * Every time this object is enabled, it hides itself again after 2 seconds.
 */
using UnityEngine;

public class LowCashHandler : MonoBehaviour {
    void OnEnable () {
        Invoke("Disable", 2f);
	}

    void Disable()
    {
        gameObject.SetActive(false);
    }
}

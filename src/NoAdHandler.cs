/*
 * Hides this object 3 seconds after its Start. Start runs only once, so later re-enabling does not
 * hide it again.
 */
using UnityEngine;

public class NoAdHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("Disable", 3f);
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.Advertisements;

public class InAppPurchaseHandler : MonoBehaviour {
    /// <summary>
    /// Kept as a field for the remove-ads button.
    /// </summary>
    public GameObject removeaddbtn;
	// Use this for initialization
	void Start () {
		
	}
	

}

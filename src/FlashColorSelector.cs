/*
 * At start, sets the texture on the first child's skinned mesh from the selected gunIndex. Index 1
 * to 3 maps to flashColor entries 0 to 2, and only choice 3 turns on the eyes effect. Any other
 * value leaves both unchanged.
 */
using UnityEngine;

public class FlashColorSelector : MonoBehaviour {
    public Texture[] flashColor;
    public GameObject eyesEffect;
	// Use this for initialization
	void Start () {
        if (CharacterSelectionHandler.gunIndex == 1)
        {
            transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = flashColor[0];
            eyesEffect.SetActive(false);
        }
        if (CharacterSelectionHandler.gunIndex == 2)
        {
            transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture= flashColor[1];
            eyesEffect.SetActive(false);
        }

        if (CharacterSelectionHandler.gunIndex == 3)
        {
			transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture= flashColor[2];
            eyesEffect.SetActive(true);
        }


	}
}

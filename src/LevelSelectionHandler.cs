/*
 * When shown, hides child 1 of the first "Levels Unlocked" level entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler : MonoBehaviour {
    public GameObject[] levels;

	void OnEnable () {
		for(int i = 0; i <PlayerPrefs.GetInt("Levels Unlocked"); i++)
        {
            levels[i].transform.GetChild(1).gameObject.SetActive(false);
        }
	}
	
}

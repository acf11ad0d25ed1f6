/*
 * Runs the vehicle-selection screen, whose entries are the three objects in weapons, and also lets
 * the player buy the second and third of them with saved cash. Progress lives in PlayerPrefs:
 * "Current Cash" holds the balance, and "Cars Unlocked" counts how many entries, from index 0, are
 * owned. Exactly one of c1, c2 or c3 is true and marks the entry on show. OnButton moves that mark
 * and turns nextButton on only for owned entries. On "Next" it stores the choice in the static
 * gunIndex, which later scenes read. OnBuy charges cash and raises the unlocked count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CharacterSelectionHandler : MonoBehaviour
{
    private int carNumber;
    public GameObject[] weapons;
    public GameObject levelScreen;
    public GameObject loadingScreen;
    public GameObject nextButton;
    public GameObject notEnoughCash;
    public GameObject coins;
    public GameObject[] carsButtons;
    public static int gunIndex;
    public AudioClip buttonSound;
    public GameObject mainMenu;
    public GameObject characterPreview;
    /// <summary>
    /// Selection state. Each step in OnButton clears one flag and sets the next, so exactly one
    /// flag stays true. OnEnable restores c1.
    /// </summary>
    private bool c1 = true, c2, c3;

	private void Awake()
	{
        
	}

	/// <summary>
	/// Each time the screen opens, the first entry is shown again and its flag is set. The first
	/// three children of every owned button are hidden. PlayerPrefs.GetInt returns 0 for a missing
	/// key, so a fresh install hides nothing.
	/// </summary>
	void OnEnable(){
		c1 = true;
		c2 = c3 = false;
		Debug.Log ("Number" + PlayerPrefs.GetInt ("Cars Unlocked"));
		for (int i = 0; i < PlayerPrefs.GetInt ("Cars Unlocked"); i++) {
			carsButtons [i].transform.GetChild (0).gameObject.SetActive (false);
			carsButtons [i].transform.GetChild (1).gameObject.SetActive (false);
			carsButtons [i].transform.GetChild (2).gameObject.SetActive (false);
		}
		for (int i = 0; i < 3; i++) {
			weapons [i].SetActive (false);
		}
		weapons [0].SetActive (true);
		// Entry 0 is always owned, so confirming it is always allowed.
		nextButton.SetActive (true);
	}

	void UnlockCars(){
		// This repeats the loop in OnEnable after a purchase, because the purchase has just raised
		// the count.
		for (int i = 0; i < PlayerPrefs.GetInt ("Cars Unlocked"); i++) {
			carsButtons [i].transform.GetChild (0).gameObject.SetActive (false);
			carsButtons [i].transform.GetChild (1).gameObject.SetActive (false);
			carsButtons [i].transform.GetChild (2).gameObject.SetActive (false);
		}
	}

	void Update(){
		// The label is refreshed every frame, so it shows a purchase at once.
		coins.GetComponent<UnityEngine.UI.Text> ().text = PlayerPrefs.GetInt ("Current Cash").ToString ();
	}

	/// <summary>
	/// Id 1 costs 500 and id 2 costs 1000. Any other id only shows the not-enough-cash popup.
	/// Example: with 700 cash, OnBuy(1) leaves 200 and raises "Cars Unlocked" to at least 2. With
	/// 300 cash, nothing is charged.
	/// </summary>
	public void OnBuy(int id){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		if (id == 1) {
			if (PlayerPrefs.GetInt ("Current Cash") >= 500) {
				nextButton.SetActive (true);
				PlayerPrefs.SetInt ("Current Cash", PlayerPrefs.GetInt ("Current Cash") - 500);
				// The count is only raised, never lowered, so a later purchase is not undone.
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 2) {
					PlayerPrefs.SetInt ("Cars Unlocked", 2);
				}
			
				carsButtons [id].transform.GetChild (0).gameObject.SetActive (false);
				carsButtons [id].transform.GetChild (1).gameObject.SetActive (false);
				carsButtons [id].transform.GetChild (2).gameObject.SetActive (false);

				UnlockCars ();
			} else {
				notEnoughCash.SetActive (true);

			}
		} else if (id == 2) {
			if (PlayerPrefs.GetInt ("Current Cash") >= 1000) {
				nextButton.SetActive (true);
				PlayerPrefs.SetInt ("Current Cash", PlayerPrefs.GetInt ("Current Cash") - 1000);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 3) {
					PlayerPrefs.SetInt ("Cars Unlocked", 3);
				}
				carsButtons [id].transform.GetChild (0).gameObject.SetActive (false);
				carsButtons [id].transform.GetChild (1).gameObject.SetActive (false);
				carsButtons [id].transform.GetChild (2).gameObject.SetActive (false);

				UnlockCars ();
			} else {
				notEnoughCash.SetActive (true);
			}
		} else {
			notEnoughCash.SetActive (true);
		}

	}

    public void OnButton(string name)
    {
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (buttonSound);

        if (name == "Next Car")
        {
            // "Next Car" cycles through indices 0 to 2 and wraps from 2 back to 0. Entry k may be
            // confirmed only when "Cars Unlocked" is greater than k.
            if (c1)
            {
                weapons[0].SetActive(false);
                weapons[1].SetActive(true);
				if (PlayerPrefs.GetInt("Cars Unlocked") < 2) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
                c1 = false;
                c2 = true;
            }
            else if (c2)
            {
                weapons[1].SetActive(false);
                weapons[2].SetActive(true);

				if (PlayerPrefs.GetInt("Cars Unlocked") < 3) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
                c2 = false;
                c3= true;
            }
            else if (c3)
            {
                weapons[2].SetActive(false);
                weapons[0].SetActive(true);
                nextButton.SetActive(true);
                c3 = false;
                c1 = true;
            }
        }
        else if (name == "Previous Car")
        {
            // "Previous Car" goes the other way and wraps from 0 to 2.
            if (c1)
            {
                weapons[0].SetActive(false);
                weapons[2].SetActive(true);
				if (PlayerPrefs.GetInt("Cars Unlocked") < 3) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
                c1 = false;
                c3 = true;
            }
            else if (c2)
            {
                weapons[1].SetActive(false);
                weapons[0].SetActive(true);
                nextButton.SetActive(true);
                c2 = false;
                c1 = true;
            }
            else if (c3)
            {
                weapons[2].SetActive(false);
                weapons[1].SetActive(true);
				if (PlayerPrefs.GetInt("Cars Unlocked") < 2) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
                c3= false;
                c2= true;
            }
        }
        else if (name == "Next")
        {
			// The value 2 is written to "First Time" on every confirm.
			PlayerPrefs.SetInt("First Time", 2);
            // gunIndex is one-based: entry 0 gives 1 and entry 2 gives 3.
            if (c1)
            {
                gunIndex = 1;
            }
            else if (c2)
            {
                gunIndex = 2;
            }
            else if (c3)
            {
                gunIndex = 3;
            }
            levelScreen.SetActive(true);
            characterPreview.SetActive(false);
        }
        else if (name == "Back")
        {
            WatchDog._isback = true;
            mainMenu.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}

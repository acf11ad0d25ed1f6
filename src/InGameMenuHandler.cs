/*
 * Handles the in-game menu buttons and the volume slider. Pause sets the time scale to 0. "Main
 * Menu" and "Restart" restore the scale, reset the survival kill count and load a scene. "Next"
 * moves on to the next campaign level, or back to the menu after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenuHandler : MonoBehaviour {
    public GameObject pauseMenu;
    public static bool loadLevelScreen;
    public GameObject volume;

    void Awake()
    {
        // Time.timeScale is global and carries over between scenes. A scene loaded after a pause
        // or a win would otherwise start frozen.
        Time.timeScale = 1f;
    }
	
	// Update is called once per frame
	void Update () {
        // The slider is read every frame into the shared volume value and applied to the camera's
        // audio source.
        MenuHandler.volumeValue = volume.GetComponent<UnityEngine.UI.Slider>().value;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = MenuHandler.volumeValue;
    }

    

    public void OnButton(string name)
        
    {

        if (name == "pause")
        {
            Time.timeScale = 0f;
            WatchDog._ispause = true;
            pauseMenu.SetActive(true);
        }
        else if (name == "Main Menu")
        {
            Time.timeScale = 1f;
            MenuHandler.backToMenu = true;
            LevelMasterHandler.enemiesKilledForLeaderboard = 0;
            SceneManager.LoadScene("Menu");
        }
        else if (name == "Restart")
        {
            Time.timeScale = 1f;
            LevelMasterHandler.enemiesKilledForLeaderboard = 0;
           SceneManager.LoadScene("Game");
        }
        else if (name == "Resume")
        {
            Time.timeScale = 1f;
            pauseMenu.SetActive(false);
        }
        else if (name == "Next")
        {

            Time.timeScale = 0f;
            WatchDog._iswin = true;
            loadLevelScreen = true;

            Time.timeScale = 1f;
            // levelIndex is one-based and goes up to 10. Example: finishing level 9 loads level 10
            // in the Game scene, and finishing level 10 returns to the Menu scene.
            if (MenuHandler.levelIndex < 10)
            {
                MenuHandler.levelIndex++;
                SceneManager.LoadScene("Game");
            }
            else
            {
                SceneManager.LoadScene("Menu");
            }

            
        }
    }
}

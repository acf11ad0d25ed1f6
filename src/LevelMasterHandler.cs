/*
 * Starts each game scene for either survival or campaign mode, and pays out and unlocks levels
 * after a win. For survival it shows the survival setup and the objective at index 10 of
 * levelObjectives, then sets the time scale to 0. For the campaign it shows only the level object
 * for the one-based MenuHandler.levelIndex, and its objective. LevelUnlocker is called by
 * LevelHandler on victory and saves progress in PlayerPrefs.
 */
using UnityEngine;

public class LevelMasterHandler : MonoBehaviour {
    public GameObject[] levels;
    public static bool gameOver;
    public static int targetEnemies;
    public GameObject enemyTarget;

    public GameObject objective;
    public GameObject text;
    public string[] levelObjectives;

    /// <summary>
    /// This static kill count outlives scene loads. It is reset here in Start and by the menu
    /// buttons that reload a scene.
    /// </summary>
    public static long enemiesKilledForLeaderboard;
    public GameObject survivalMode;
   


    void Start()
    {
        enemiesKilledForLeaderboard = 0;
        objective.SetActive(true);
        LoadNextLevel();
    }
    void LoadNextLevel()
    {
        if (MenuHandler.survivalMode)
        {
            survivalMode.SetActive(true);
            // Index 10 is the eleventh entry, so levelObjectives needs at least 11 strings: ten
            // for levels and one for survival.
            text.GetComponent<UnityEngine.UI.Text>().text = levelObjectives[10];
            enemyTarget.SetActive(true);
            // Time stays frozen until something else sets the time scale back.
            Time.timeScale = 0;
            
        }
        else
        {


            enemyTarget.SetActive(true);
            for (int i = 0; i < 10; i++)
            {
                levels[i].SetActive(false);
            }
            // levelIndex runs from 1 to 10, so subtracting one gives the array slot. Example:
            // level 3 activates levels[2].
            levels[MenuHandler.levelIndex - 1].SetActive(true);
            text.GetComponent<UnityEngine.UI.Text>().text = levelObjectives[MenuHandler.levelIndex - 1];
        }

    }

    /// <summary>
    /// Every win adds 100 cash. For levels 1 to 9, finishing level n raises "Levels Unlocked" to
    /// n+1 but never lowers it. Example: finishing level 3 with a value of 2 stores 4, and with a
    /// value of 6 it stays 6. Level 10 only pays cash.
    /// </summary>
    public void LevelUnlocker()
    {
        PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") + 100);
        if (MenuHandler.levelIndex == 1)
        {
            if(PlayerPrefs.GetInt("Levels Unlocked") <= 2)
            {
            PlayerPrefs.SetInt("Levels Unlocked", 2);
            }
        }
        else if (MenuHandler.levelIndex == 2)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 3)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 3);
            }
        }
        else if (MenuHandler.levelIndex == 3)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 4)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 4);
            }
        }
        else if (MenuHandler.levelIndex == 4)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 5)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 5);
            }
        }
        else if (MenuHandler.levelIndex == 5)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 6)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 6);
            }
        }
        else if (MenuHandler.levelIndex == 6)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 7)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 7);
            }
        }
        else if (MenuHandler.levelIndex == 7)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 8)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 8);
            }
        }
        else if (MenuHandler.levelIndex == 8)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 9)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 9);
            }
        }
        else if (MenuHandler.levelIndex == 9)
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 10)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 10);
            }
        }
    }

}

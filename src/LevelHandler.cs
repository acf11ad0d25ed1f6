/*
 * Sets up one campaign level. It moves the player to the spawn pose, connects the controls and
 * camera, restores full health and sets the shared kill target. It then creates each enemy prefab
 * at the spawn point with the same index. Update shows the remaining target. When the target
 * reaches zero it waits 4 seconds, then shows the win screen, unlocks the next level and freezes
 * time.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {
    public GameObject player;
    public Transform playerPosition;

    public GameObject enemyCount;
    public GameObject enemyCountName;
    public int target;

    public GameObject levelWin;

    public GameObject[] enemies;
    public GameObject[] spawnPoints;

    bool once;

    void Start()
    {
        player.transform.position = playerPosition.position;
        player.transform.eulerAngles = playerPosition.eulerAngles;
        GameObject.Find("Canvas").GetComponent<PlayerControls>().AssignPlayer();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().AssignPlayer();
        PlayerReaction.playerHealth = 100;
        // EnemyHealthHandler lowers this shared counter on each death, and Update watches it.
        LevelMasterHandler.targetEnemies = target;
        ActivateEnemies();


    }

    void ActivateEnemies()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            // Enemies and spawn points are paired by index, so spawnPoints needs at least as many
            // entries as enemies.
            Instantiate(enemies[i], spawnPoints[i].transform.position, Quaternion.identity);
        }

    }

    void Update()
    {
        enemyCountName.GetComponent<UnityEngine.UI.Text>().text = "Target: ";
        enemyCount.GetComponent<UnityEngine.UI.Text>().text = LevelMasterHandler.targetEnemies.ToString();

        // The once flag keeps Victory from being scheduled again while the counter stays at or
        // below zero. Kills beyond the target make it negative.
        if(!once && LevelMasterHandler.targetEnemies <= 0)
        {
            once = true;
            // Invoke also uses scaled time, so a pause before it fires delays the victory screen.
            Invoke("Victory", 4f);
        }

    
    }

    void Victory()
    {
        levelWin.SetActive(true);
        WatchDog._iswin = true;
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelMasterHandler>().LevelUnlocker();
         Time.timeScale = 0f;
            
    }
}

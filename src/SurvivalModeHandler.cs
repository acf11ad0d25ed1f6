/*
 * Runs survival mode: it resets health, places the player, hooks the controls and camera onto the
 * player, and then spawns enemies wave after wave in an endless loop. The kill counter on screen
 * is refreshed every frame from LevelMasterHandler. Spawning is capped by how many objects tagged
 * Enemy already exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurvivalModeHandler : MonoBehaviour
{

    public GameObject player;

    public Transform playerPosition;
    public GameObject enemyCounter,enemyCountName;

    public List<LevelEnemies> zombies;

    LevelEnemies m_CurrentWave;

    // Start is called before the first frame update
    void Start()
    {
        // Health is static and may still hold a value from an earlier run, so it is set back to
        // 100 before play starts.
        PlayerReaction.playerHealth = 100;
        player.transform.position = playerPosition.position;

        // This must run before any control input, because PlayerControls finds its player and
        // colliders here.
        GameObject.Find("Canvas").GetComponent<PlayerControls>().AssignPlayer();

        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().AssignPlayer();

        enemyCountName.GetComponent<Text>().text = "Enemies Killed: ";
        StartCoroutine(SpawnLoop());
    }

    // Update is called once per frame
    void Update()
    {
        enemyCounter.GetComponent<Text>().text = LevelMasterHandler.enemiesKilledForLeaderboard.ToString();
    }

    /// <summary>
    /// One spawn entry: it waits delay seconds, then creates prefab at spawnPoint.
    /// </summary>
    [System.Serializable]
    public class Enemy
    {
        public float delay;
        public GameObject prefab;
        public Transform spawnPoint;
    }

    [System.Serializable]
    public class LevelEnemies
    {
        public string name;
        public List<Enemy> wave;
    }

    public LevelEnemies CurrentWave
    {
        get
        {
            return m_CurrentWave;
        }
    }

    /// <summary>
    /// Multiplies each spawn delay; the loop sets it back to 1 at the start of every full pass.
    /// </summary>
    float m_DelayFactor = 1f;

    IEnumerator SpawnLoop()
    {
        while (true)
        {
            m_DelayFactor = 1f;
            foreach (LevelEnemies wave in zombies)
            {
                m_CurrentWave = wave;
                foreach (Enemy enemy in wave.wave)
                {
                    if (enemy.delay > 0)
                    {
                        // Entries with a delay of 0 spawn straight away; a delay of 2 waits 2
                        // scaled seconds while the factor is 1.
                        yield return new WaitForSeconds(enemy.delay * m_DelayFactor);
                    }
                    // When 5 or more enemies are alive, this entry is skipped and not retried.
                    if (GameObject.FindGameObjectsWithTag("Enemy").Length < 5)
                    {
                        Instantiate(enemy.prefab, enemy.spawnPoint.position, enemy.spawnPoint.rotation);

                    }
                }

                // A fixed 6-second pause separates waves, even after the last wave before the loop
                // starts over.
                yield return new WaitForSeconds(6f);
            }

            // Yields once per pass, so an empty wave list does not lock the frame in an endless
            // loop.
            yield return null;
        }
    }
}

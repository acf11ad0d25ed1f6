/*
 * Survival-mode spawner. Start hands the player to the canvas controls and the third-person
 * camera. After that, Update refreshes the kill counter and calls Spawn once every spawnTime
 * seconds. Spawn picks random points among this object's children that lie within spawnDistance of
 * the player. It places one prefab there, chosen at random, but only while three or fewer
 * Enemy-tagged objects would then exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
    public Transform player;
    public GameObject[] enemy;
    public Transform[] spawnPoints;
    public float spawnTime = 3f;
    public float spawnDistance = 10f;
    private float nextSpawn;
	public GameObject enemyCounter;
    public GameObject enemyCountName;
    void Start()
    {
        nextSpawn = Time.time + spawnTime;
        Debug.Log("I reached this point 1");
		GameObject.Find ("Canvas").GetComponent<PlayerControls> ().AssignPlayer ();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().AssignPlayer();
        enemyCountName.GetComponent<UnityEngine.UI.Text>().text = "Enemies Killed: ";
    }

    void Update()
    {
		enemyCounter.GetComponent<UnityEngine.UI.Text> ().text = LevelMasterHandler.enemiesKilledForLeaderboard.ToString();
        if (Time.time >= nextSpawn)
        {
            Spawn();
            // Adding to the scheduled time, instead of using the current time, keeps a steady
            // cadence. A late frame does not push back every later spawn.
            nextSpawn += spawnTime;
        }
    }

    void Spawn(int count = 1)
    {
        // Once the player's health reaches zero, nothing more spawns.
        if (PlayerReaction.playerHealth <= 0)
        {
            return;
        }
        List<Transform> close = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (Vector3.Distance(player.position, child.position) <= spawnDistance)
            {
                close.Add(child);
            }
            Debug.Log("I reached this point 2");
            Debug.Log(close.Count);
        }
        if (close.Count > 0)
        {
            List<Transform> locations = new List<Transform>();
            // Points are drawn without replacement, so one call never picks the same point twice.
            // If fewer than count points are near, it uses all of them.
            for (int i = 0; i < count; i++)
            {
                int index = Random.Range(0, close.Count);
                locations.Add(close[index]);
                close.RemoveAt(index);
                if (close.Count == 0)
                    break;
                Debug.Log("I reached this point 3");
                Debug.Log(close.Count);
            }
            // Random.Range with ints excludes the upper bound, so this gives a valid prefab index.
            // One prefab is used for every location in this call.
            int enemyIndex = Random.Range(0, enemy.Length);
            foreach (Transform location in locations)
            {
                Debug.Log("I reached this point 4");
                Debug.Log(close.Count);
                // Spawning goes ahead only while two or fewer enemies exist, so at most three are
                // alive at once. Enemies still waiting to be destroyed after death are counted
                // too.
                if (GameObject.FindGameObjectsWithTag("Enemy").Length <= 2)
                {
                    GameObject go = Instantiate(enemy[enemyIndex], location.position, location.rotation) as GameObject;
                    // Adds a random heading around the vertical axis, so spawned enemies do not
                    // all face the same way.
                    go.transform.Rotate(Vector3.up, Random.Range(0.0f, 360.0f));
                }
                Debug.Log("I reached this point 5");
                Debug.Log(close.Count);
            }
        }
    }
}

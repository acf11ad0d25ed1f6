/*
 * Moves a civilian enemy toward the player while the player is within a detection radius that
 * grows with the "Levels Unlocked" preference. Within 1 unit the enemy stands still and attacks,
 * switching its hurt collider on for a short window. A cooldown then passes before it can attack
 * again. Dead or zero-health enemies neither move nor attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDetectionCivilian : MonoBehaviour
{
    public GameObject enemy;
    GameObject goku;

    public GameObject hurtCollider;

    bool playerDetected;

    bool once;

    void Start()
    {
        goku = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The radius is unlocked levels times 20 plus 20, so 2 unlocked levels give 60 units, and
        // a missing key gives 20.
        if (Vector3.Distance(goku.transform.position, enemy.transform.position) < (PlayerPrefs.GetInt("Levels Unlocked") * 20 + 20))
        {
            playerDetected = true;
        }
        else
        {
            playerDetected = false;
            enemy.GetComponent<Animator>().SetBool("Walking", false);
        }

        if (playerDetected == true)

        {
            
            // Both the health value and the death flag are checked, so an enemy with either
            // condition stops chasing.
            if (enemy.GetComponent<EnemyHealthHandler>().GetHealth() > 0 && enemy.GetComponent<EnemyHealthHandler>().GetDeath() == false)
            {
                enemy.transform.LookAt(goku.transform);

                if (Vector3.Distance(enemy.transform.position, goku.transform.position) > 1f)
                {
                    // Advances a fixed 0.09 units per Update call, never going past the player's
                    // position.
                    enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, goku.transform.position, 0.09f);


                    if (enemy.GetComponent<Animator>().GetBool("Walking") == false)
                    {
                        enemy.GetComponent<Animator>().SetBool("Walking", true);
                    }
                }
                else
                {
                    // once makes the attack fire a single time per cycle, even though the enemy
                    // stays within range for many frames.
                    if (once == false)
                    {
                        Debug.Log("Enemy is attacking the player");
                        once = true;

                        hurtCollider.SetActive(true);
                        enemy.GetComponent<Animator>().SetBool("Walking", false);

                        if (enemy.GetComponent<EnemyHealthHandler>().GetDeath() == false)
                        {
                            enemy.GetComponent<Animator>().SetTrigger("Attacking");

                            StartCoroutine(WaitAfterAttack());
                        }
                    }
                }
            }
        }
    }

    IEnumerator WaitAfterAttack()
    {
        // The hurt collider is live for 0.5 seconds, and the next attack can start 3.5 seconds
        // after this one began.
        yield return new WaitForSeconds(0.5f);
        hurtCollider.SetActive(false);

        yield return new WaitForSeconds(3f);
        once = false;
    }
}

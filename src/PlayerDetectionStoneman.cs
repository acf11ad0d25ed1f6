/*
 * Moves a stone enemy toward the player while the player is within a detection radius that grows
 * with the "Levels Unlocked" preference. Within 1.8 units the enemy stops and attacks, switching
 * its hurt collider on for a short window. A cooldown then passes before the next attack. Dead or
 * zero-health enemies neither move nor attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDetectionStoneman : MonoBehaviour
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
        // The radius is unlocked levels times 20 plus 20, so 3 unlocked levels give 80 units, and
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

            // Either a health of zero or the death flag stops all chasing and attacking.
            if (enemy.GetComponent<EnemyHealthHandler>().GetHealth() > 0 && enemy.GetComponent<EnemyHealthHandler>().GetDeath() == false)
            {
                enemy.transform.LookAt(goku.transform);

                if (Vector3.Distance(enemy.transform.position, goku.transform.position) > 1.8f)
                {
                    // Closes in at 0.05 units per Update call until it is within 1.8 units of the
                    // player.
                    enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, goku.transform.position, 0.05f);


                    if (enemy.GetComponent<Animator>().GetBool("Walking") == false)
                    {
                        enemy.GetComponent<Animator>().SetBool("Walking", true);
                    }
                }
                else
                {
                    // once allows only one attack per cycle while the player stays close.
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
        // The hurt collider is live for 0.3 seconds; the next attack can begin 3.3 seconds after
        // this one started.
        yield return new WaitForSeconds(0.3f);
        hurtCollider.SetActive(false);

        yield return new WaitForSeconds(3f);
        once = false;
    }
}

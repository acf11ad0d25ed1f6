/*
 * Tracks one enemy's health on a 0 to 100 scale, mirrors it in a fill bar, and handles death once.
 * On the first frame health is at or below zero, survival mode adds a kill and 10 cash; otherwise
 * it lowers the level's remaining target. The enemy then plays its death animation, its collider
 * is disabled, and it is destroyed after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthHandler : MonoBehaviour {
   public float currentHealth = 100f;

    bool once;

    bool died;
    public GameObject healthbar;
    public AudioClip deathAward;




    void Update()
    {
        // Example: 75 health gives a fill of 0.75. Health can fall below zero, because
        // ReduceHealth does not stop at 0.
        healthbar.GetComponent<UnityEngine.UI.Image>().fillAmount = currentHealth / 100;
        // The once flag makes the rewards and counter changes happen a single time, even though
        // health stays at or below zero on later frames.
        if(!once && currentHealth <= 0f)
        {
            if (MenuHandler.survivalMode)
            {
                LevelMasterHandler.enemiesKilledForLeaderboard++;
                PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") + 10);
            }
            else
            {
                LevelMasterHandler.targetEnemies--;
            }
            once = true;
            died = true;
            GetComponent<Animator>().SetTrigger("Death");
            GetComponent<Animator>().SetBool("Died", true);
            // With the collider off, the body gets no further trigger hits while it waits to be
            // destroyed.
            GetComponent<CapsuleCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(deathAward);
            StartCoroutine(DeathWait());
        }
    }

    IEnumerator DeathWait()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

    public float GetHealth()
    {
        return currentHealth;
    }

    public void ReduceHealth(float reduction)
    {
        currentHealth -= reduction;
    }

    public bool GetDeath()
    {
        return died;
    }


}

/*
 * Holds the player's health in a static field that the HUD, survival mode and this component all
 * share. Hits from enemy hand or foot triggers play a reaction and take 20 health each. When
 * health reaches zero or below, the death sequence runs once and then calls GameOver on the
 * MiscHandler tagged GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerReaction : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives across instances and must be reset by whoever starts a run, as
    /// SurvivalModeHandler does.
    /// </summary>
    public static float playerHealth = 100;

    public AudioClip hitSound;

    bool once;

    void Awake()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // once makes the death sequence run a single time, even though health stays at zero or
        // below on later frames.
        if (once == false && playerHealth <= 0)
        {
            once = true;
            // Halving timeScale stretches DeathWait's 3 scaled seconds to about 6 real seconds
            // before GameOver.
            Time.timeScale = 0.5f;
            GetComponent<Animator>().SetBool("Dead", true);

            // Turning off gravity and the collider stops the body from falling or taking more hits
            // while the death animation plays.
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<CapsuleCollider>().enabled = false;
            StartCoroutine(DeathWait());
        }
    }

    IEnumerator DeathWait()
    {
        yield return new WaitForSeconds(3);
        
        GameObject.FindGameObjectWithTag("GameController").GetComponent<MiscHandler>().GameOver();
    }


    public void RecieveDamage()
    {
        // Each hit costs 20 with no lower bound, so 100 health falls to 0 after five hits.
        playerHealth = playerHealth - 20;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnemyHand")
        {
            Debug.Log("Hit by Enemy Hand");

            GetComponent<Animator>().SetTrigger("PunchReaction");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            RecieveDamage();
            StartCoroutine(PunchWait());
        }

        if (other.tag == "EnemyFoot")
        {
            Debug.Log("Hit by Enemy Foot");

            GetComponent<Animator>().SetTrigger("KickReaction");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            RecieveDamage();
            StartCoroutine(KickWait());
        }
    }

    IEnumerator PunchWait()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().SetBool("PunchReaction", false);
    }

    IEnumerator KickWait()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().SetBool("KickReaction", false);
    }
}

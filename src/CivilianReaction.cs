/*
 * Lets a character react to hits. Trigger colliders tagged as hands, a foot or a range blast each
 * play their own animator trigger, play the hit sound through the main camera and take 25 health
 * through EnemyHealthHandler. Each of the three hit kinds has its own flag, which stays set for
 * one second through its coroutine. A second hit of the same kind inside that second is ignored,
 * but hits of different kinds still land together.
 */
using UnityEngine;
using System.Collections;

public class CivilianReaction : MonoBehaviour
{

    bool punchReact;
    bool kickReact;
    bool rangeReact;
    public AudioClip hitSound;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        // Both hand tags count as one punch kind, so the two hands share a single cooldown.
        if (other.tag == "Hand1" || other.tag == "Hand2")
        {
            if (!punchReact)
            {
                punchReact = true;
                GetComponent<Animator>().SetTrigger("PunchReaction");

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                // Every accepted hit takes 25, so four hits bring a full 100 health to 0.
                GetComponent<EnemyHealthHandler>().ReduceHealth(25);
              
                
                
                StartCoroutine(PunchWait());
            }

        }
        if (other.tag == "FootHurtPoint")
        {
            if (!kickReact)
            {
                kickReact = true;
                GetComponent<Animator>().SetTrigger("KickReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                GetComponent<EnemyHealthHandler>().ReduceHealth(25);
                StartCoroutine(KickWait());
            }
           

        }
        if (other.tag == "RangeBlast")
        {
            if (!rangeReact)
            {
                rangeReact = true;
                GetComponent<Animator>().SetTrigger("FireballReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                GetComponent<EnemyHealthHandler>().ReduceHealth(25);
                StartCoroutine(FireballWait());
            }
          

        }
    }
   

    /// <summary>
    /// Each wait coroutine clears only its own flag, so the cooldowns run independently.
    /// </summary>
    IEnumerator FireballWait()
    {
        yield return new WaitForSeconds(1f);
        rangeReact = false;
    }
    IEnumerator PunchWait()
    {

        yield return new WaitForSeconds(1f);

        punchReact = false;
    }

    IEnumerator KickWait()
    {

        yield return new WaitForSeconds(1f);

        kickReact = false;
    }
}

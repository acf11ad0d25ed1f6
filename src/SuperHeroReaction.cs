/*
 * Applies damage to a superhero enemy when it is hit by the player's hand, foot or fireball
 * triggers. Each attack type has its own one-second lock, so a single overlap cannot deal damage
 * repeatedly. Every hit type takes 10 health, half of what a stone enemy loses to a punch or kick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuperHeroReaction : MonoBehaviour
{
    bool punchReact, kickReact, rangeReact;

    public AudioClip hitSound;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Both hand tags share one lock, so two quick punches within a second count once.
        if (other.tag == "Hand1" || other.tag == "Hand2")
        {
            if (punchReact == false)
            {
                punchReact = true;
                GetComponent<Animator>().SetTrigger("PunchReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                // The health component must be on the same object as this one.
                GetComponent<EnemyHealthHandler>().ReduceHealth(10);
                StartCoroutine(PunchWait());
            }
        }

        // The kick lock is independent of the punch lock, so mixed hits within the same second all
        // count.
        if (other.tag == "FootHurtPoint")
        {
            if (kickReact == false)
            {
                kickReact = true;
                GetComponent<Animator>().SetTrigger("KickReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                GetComponent<EnemyHealthHandler>().ReduceHealth(10);
                StartCoroutine(KickWait());
            }
        }

        if (other.tag == "RangeBlast")
        {
            if (rangeReact == false)
            {
                rangeReact = true;
                GetComponent<Animator>().SetTrigger("FireballReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                // A fireball does the same 10 damage as a melee hit to this enemy type.
                GetComponent<EnemyHealthHandler>().ReduceHealth(10);
                StartCoroutine(FireballWait());
            }
        }
    }

    IEnumerator FireballWait()
    {
        // Scaled time, so at 0.5 timeScale this lock lasts 2 real seconds.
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

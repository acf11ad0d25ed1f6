/*
 * Applies damage to a stone enemy when it is hit by the player's hand, foot or fireball triggers.
 * Each attack type has its own one-second lock, so one overlap cannot deal damage repeatedly,
 * while hits of different types can still land within the same second. Punches and kicks take 20
 * health each and fireballs take 25.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StonemanReaction : MonoBehaviour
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
        // Both hand tags share one lock, so alternating punches within a second deal damage only
        // once.
        if (other.tag == "Hand1" || other.tag == "Hand2")
        {
            if (punchReact == false)
            {
                punchReact = true;
                GetComponent<Animator>().SetTrigger("PunchReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                // The health component must be on the same object as this one.
                GetComponent<EnemyHealthHandler>().ReduceHealth(20);
                StartCoroutine(PunchWait());
            }
        }

        // The kick lock is separate from the punch lock, so a punch and a kick close together both
        // count.
        if (other.tag == "FootHurtPoint")
        {
            if (kickReact == false)
            {
                kickReact = true;
                GetComponent<Animator>().SetTrigger("KickReaction");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                GetComponent<EnemyHealthHandler>().ReduceHealth(20);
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
                // Fireballs do the most damage to this enemy type: 25 against 20 for a punch or
                // kick.
                GetComponent<EnemyHealthHandler>().ReduceHealth(25);
                StartCoroutine(FireballWait());
            }
        }
    }

    IEnumerator FireballWait()
    {
        // Unlike the attack windows, this uses scaled time, so during slow motion the lock lasts
        // longer in real seconds.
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

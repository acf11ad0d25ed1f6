/*
 * Turns touch buttons, the joystick and the F and G keys into player actions: punch, kick,
 * fireball and a high-speed blur mode with motion blur and slow motion. AssignPlayer must run
 * first, because it finds the player and attack colliders by tag that every action uses. Punch and
 * kick switch on hit colliders for a short window, and a bool lock blocks the next use until a
 * coroutine closes that window. Blur mode is switched on by BlurMode and off by BlurStop or by the
 * FinishBlur timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PlayerControls : MonoBehaviour
{
    public GameObject goku;
    /// <summary>
    /// Hit volumes found by tag in AssignPlayer and kept inactive except during an attack window.
    /// </summary>
    GameObject handCollider1, handCollider2, footCollider;
    public AudioClip hitSound;

    public GameObject cam;

    public GameObject blurParticles;

    bool blur, once, kickBool, punchBool, blurBool,onceBool;
    public GameObject energyBody, fireBall, fireBallPosition, joystickThumb;

    float xaxis, yaxis;

    /// <summary>
    /// Static so other code can request slow motion; Update only acts on it after blur has started
    /// once.
    /// </summary>
    public static bool slowMotion;

    public GameObject flashSpeedYes, flashSpeedNo;

    bool slowOnce;

    /// <summary>
    /// The colliders are switched off right after lookup, so hits count only while Punch or Kick
    /// has switched them on.
    /// </summary>
    public void AssignPlayer()
    {
        goku = GameObject.FindGameObjectWithTag("Player");
        handCollider1 = GameObject.FindGameObjectWithTag("Hand1");
        handCollider2 = GameObject.FindGameObjectWithTag("Hand2");
        footCollider = GameObject.FindGameObjectWithTag("FootHurtPoint");

        handCollider1.SetActive(false);
        handCollider2.SetActive(false);
        footCollider.SetActive(false);
        blurParticles.SetActive(false);
    }

    void Update()
    {
        xaxis = joystickThumb.GetComponent<InvectorJoystick>().xVal;
        yaxis = joystickThumb.GetComponent<InvectorJoystick>().yVal;

        if (blur == true)
        {
            // The stick counts as moving when either axis is more than 0.5 away from centre; for
            // example x 0.3 and y -0.6 qualifies.
            if(yaxis > 0.5f || xaxis > 0.5f || yaxis < -0.5f || xaxis < -0.5f)
            {
                goku.GetComponent<Animator>().SetFloat("Speed", 2f);

                cam.GetComponent<MotionBlur>().enabled = true;
                blurParticles.SetActive(true);

                // blurBool is set once and never cleared here, so FinishBlur is scheduled once
                // per component lifetime.
                if (blurBool == false)
                {
                    blurBool = true;

                    Invoke("FinishBlur", 1);
                    
                }


            }
            else
            {
                cam.GetComponent<MotionBlur>().enabled = false;
                blurParticles.SetActive(false);

            }
        }
       

        // slowOnce stops the coroutine from restarting every frame until SlowMotionWait clears
        // both flags.
        if(slowMotion == true && slowOnce == false && blurBool == true)
        {
            slowOnce = true;
            Time.timeScale = 0.5f;
            StartCoroutine(SlowMotionWait());
        }

        if(Input.GetKeyDown(KeyCode.F))
        {
            FireBall();
        }

        if(Input.GetKeyDown(KeyCode.G))
        {
            BlurMode();
        }


    }

    /// <summary>
    /// The energy effect shows at once, and the projectile spawns from FireBallWait after the
    /// animation has had time to start.
    /// </summary>
    public void FireBall()
    {
        energyBody.SetActive(true);

        goku.GetComponent<Animator>().SetTrigger("Fireball");
        StartCoroutine(FireBallWait());

      
    }

    IEnumerator FireBallWait()
    {
      // This is scaled time, so at 0.5 timeScale the projectile appears after 1 real second.
      yield return new WaitForSeconds(0.5f);

        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
        Instantiate(fireBall, fireBallPosition.transform.position, fireBall.transform.rotation);
        energyBody.SetActive(false);
    }
    

    /// <summary>
    /// Ends the visual effects only; extraMoveSpeed keeps the value that BlurMode set.
    /// </summary>
    void FinishBlur()
    {
        blur = false;
        cam.GetComponent<MotionBlur>().enabled = false;
        blurParticles.SetActive(false);
    }

    IEnumerator SlowMotionWait()
    {
        // Time.timeScale is 0.5 while this waits, so the 2 scaled seconds last about 4 real
        // seconds.
        yield return new WaitForSeconds(2);
        Time.timeScale = 1f;
        slowOnce = false;
        slowMotion = false;
    }

    public void BlurMode()
    {
       

        blur = true;

        // The speed boost goes through the motor component on the player, and BlurStop sets it
        // back to 2.
        goku.GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed = 20f;

        // Swaps the two HUD buttons, so only the stop option is offered while blur mode is on.
        flashSpeedYes.SetActive(false);
        flashSpeedNo.SetActive(true);
    }


    public void BlurStop()
    {

        cam.GetComponent<MotionBlur>().enabled = false;
        blurParticles.SetActive(false);

        blur = false;

        goku.GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed = 2f;

        flashSpeedYes.SetActive(true);
        flashSpeedNo.SetActive(false);
    }



    public void Punch()
    {

        // Blocked while the animator's Roll bool is true or while a previous punch is still in its
        // window.
        if (punchBool == false && goku.GetComponent<Animator>().GetBool("Roll") == false)
        {
            
            punchBool = true;

            // A float in the range 0 to 4 is split at 2, for example 1.3 gives the first punch and
            // 2.7 the second; a value of exactly 4 also falls into the second branch.
            float random = Random.Range(0f, 4f);

            if (random >= 0 && random < 2)
            {
                handCollider1.SetActive(true);
                goku.GetComponent<Animator>().SetTrigger("Punching1");
            }

            if (random >= 2 && random <= 4)
            {
                handCollider2.SetActive(true);
                goku.GetComponent<Animator>().SetTrigger("Punching2");
            }


            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            StartCoroutine(PunchWait());
        }
    }

    public void Kick()
    {
        if (kickBool == false && goku.GetComponent<Animator>().GetBool("Roll") == false)
        {
            footCollider.SetActive(true);

            kickBool = true;

            goku.GetComponent<Animator>().SetTrigger("Kicking");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            StartCoroutine(KickWait());
        }
    }

    IEnumerator KickWait()
    {
        // The foot collider stays live for 1.5 seconds, three times the punch window, and the kick
        // is locked for that whole time.
        yield return new WaitForSeconds(1.5f);
        kickBool = false;
        footCollider.SetActive(false);
    }

    IEnumerator PunchWait()
    {
        yield return new WaitForSeconds(0.5f);
        punchBool = false;
        handCollider1.SetActive(false);
        handCollider2.SetActive(false);
    }
}

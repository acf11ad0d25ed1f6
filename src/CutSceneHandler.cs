/*
 * Plays a timed cutscene from Start. After 4 seconds the flash object is shown. After 6 more
 * seconds motion blur comes on and time runs at half speed. Then normal speed returns, the blur
 * goes off, camera audio is muted and the loading object is shown. OnFlashEnd knocks down every
 * enemy and stops the flash's spline movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class CutSceneHandler : MonoBehaviour {
    public GameObject loading;
    public GameObject flash, flashEffect;
    public GameObject[] enemies;
    public GameObject cam;
	// Use this for initialization
	void Start () {
        StartCoroutine(Cutscenewait());
	}

    IEnumerator Cutscenewait()
    {
        yield return new WaitForSeconds(4f );
        flash.SetActive(true);

        yield return new WaitForSeconds(6f);

        cam.GetComponent<MotionBlur>().enabled = true;
        Time.timeScale = 0.5f;
        // WaitForSeconds uses scaled time, so at 0.5 time scale this wait takes about 10 real
        // seconds.
        yield return new WaitForSeconds(5f);
        Time.timeScale = 1f;

        yield return new WaitForSeconds(2f);
        cam.GetComponent<MotionBlur>().enabled = false;

        yield return new WaitForSeconds(1.5f);
        cam.GetComponent<AudioSource>().enabled = false;
        loading.SetActive(true);
    }

    public void OnFlashEnd()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<Animator>().Play("Knockdown");
        }
        flash.GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().enabled = false;
    }
}

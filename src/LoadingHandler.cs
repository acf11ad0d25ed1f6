/*
 * Loads the Game scene in the background but holds activation. After 4 seconds it lets the scene
 * switch and sets the static gameLoaded flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingHandler : MonoBehaviour {
    public static bool gameLoaded;

    AsyncOperation async;
    void Start()
    {
        async = SceneManager.LoadSceneAsync("Game");
        // With activation held, loading stops short of switching scenes until the flag is set back
        // to true.
        async.allowSceneActivation = false;
       
        StartCoroutine(LoadWait());
    }

    IEnumerator LoadWait()
    {
        yield return new WaitForSeconds(4f);
        async.allowSceneActivation = true;
        gameLoaded = true;
    }
}

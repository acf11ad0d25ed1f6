/*
 * Loads the Game scene in the background and holds activation for 1 second, then lets it switch.
 * It also hides the Heyzap banner through HZBannerAd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Heyzap;

public class LoadingHandlerMainMenu : MonoBehaviour {
    public static bool gameLoaded;

    AsyncOperation async;
    void Start()
    {
        async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = false;

        StartCoroutine(LoadWait());
    }

    IEnumerator LoadWait()
    {
        yield return new WaitForSeconds(1f);
        async.allowSceneActivation = true;
        HZBannerAd.Hide();
    }
}

/*
 * Drives the in-game HUD: it fills the health bar from the shared PlayerReaction.playerHealth, and
 * pauses the game to show a low-health panel once health drops into the range from 0 to 10,
 * exclusive. From that panel the player can either close it or take the watchRewardedVid route,
 * which heals 20 and resumes. GameOver is called from the player's death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiscHandler : MonoBehaviour
{
    public GameObject gameOver,healthBar, objectiveScreen, noAd;

    bool once;

    public GameObject lowHealthAd;


    void Awake ()
    {
        
    }

    void Start()
    {

    }

    void Update()
    {
        // Health is on a 0 to 100 scale, so 60 health gives a fill of 0.6.
        healthBar.GetComponent<Image>().fillAmount = (PlayerReaction.playerHealth) / 100f;

        // once stops the panel from reopening every frame while health stays low; only
        // watchRewardedVid clears it.
        if (PlayerReaction.playerHealth < 10 && PlayerReaction.playerHealth > 0 && once == false)
        {
            once = true;
            Time.timeScale = 0;
            lowHealthAd.SetActive(true);

        }
    }

    public void OnWatchAd()
    {
        StartCoroutine(watchRewardedVid());
    }

    IEnumerator watchRewardedVid()
    {
        Time.timeScale = 0;
        WatchDog._isrewardedVid = true;
        // WaitForSecondsRealtime is used because timeScale is 0 here, and scaled waits would not
        // advance while the game is paused.
        yield return new WaitForSecondsRealtime(1);
        PlayerReaction.playerHealth = PlayerReaction.playerHealth + 20;
        once = false;
        lowHealthAd.SetActive(false);
        Time.timeScale = 1;


        yield return null;
    }

    /// <summary>
    /// Leaves once set, so closing the panel this way keeps it from showing again.
    /// </summary>
    public void OnCross()
    {
        lowHealthAd.SetActive(false);
        Time.timeScale = 1;
    }





    /// <summary>
    /// Freezes time before showing the game-over panel, and raises both level-over and lose flags
    /// on WatchDog.
    /// </summary>
    public void GameOver()
    {
        Time.timeScale = 0;

        WatchDog._isLevelOver = true;
        WatchDog._islose = true;

        gameOver.SetActive(true);
    }



    public void OnObjectiveNext()
    {
        objectiveScreen.SetActive(false);
        Time.timeScale = 1;
    }


}

/*
 * Runs the main menu: it switches between the menu, character, level, settings, exit and loading
 * panels in response to button names, and applies the volume slider to the menu music every frame.
 * The player's choices are stored in static fields so that other code can read them after this
 * component is gone. A button click sets the choices first and then activates the loading panel.
 * Some buttons also set static flags on WatchDog, and some of those flags depend on the
 * "removeadd" preference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Panel roots that the button handlers show and hide; they must be assigned in the Inspector.
    /// </summary>
    public GameObject mainMenu,exitScreen, levelScreen, loading, settings, characterScreen;

    /// <summary>
    /// Static so the chosen level outlives this component; OnLevelButton writes it, and the
    /// "Survive" button uses survivalMode instead.
    /// </summary>
    public static int levelIndex;

    public static bool survivalMode;

    /// <summary>
    /// Read from volumeSlider on every Update, so it always matches the slider as of the last
    /// frame.
    /// </summary>
    public static float volumeValue;

    public GameObject volumeSlider,musicSlider;

    public AudioClip buttonSound;

    bool once;

    public static int characterIndex;

    public GameObject characterPreview;

    public static bool backToMenu;


    /// <summary>
    /// Pause and slow-motion code elsewhere sets Time.timeScale to 0 or 0.5, so resetting it here
    /// keeps the menu from opening frozen.
    /// </summary>
    void Awake ()
    {
        Time.timeScale = 1;
    }

    void Start()
    {
        
    }


    void Update()
    {
        // Only the music on the visible screen is adjusted, found by tag each frame; with both
        // screens hidden the value is stored but not applied.
        volumeValue = volumeSlider.GetComponent<Slider>().value;

        if(mainMenu.activeSelf == true)
        {
           GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioSource>().volume = volumeValue;
        }

        if(characterScreen.activeSelf == true)
        {
            GameObject.FindGameObjectWithTag("CharacterSelection").GetComponent<AudioSource>().volume = volumeValue;
        }

      // The first time the loading flag is seen it is consumed and cleared; once is never reset
      // here, so this happens only once per component lifetime.
      if(LoadingHandler.gameLoaded == true && once == false)
        {
            once = true;
            LoadingHandler.gameLoaded = false;
        }


    }

    /// <summary>
    /// Marks a normal level run by clearing survivalMode and storing the index, for example 3 from
    /// a level button, before the loading panel appears.
    /// </summary>
    public void OnLevelButton(int number)
    {
        WatchDog._isLevelOver = true;

        GameObject.FindGameObjectWithTag("CharacterSelection").GetComponent<AudioSource>().PlayOneShot(buttonSound);

        survivalMode = false;
        levelIndex = number;

        loading.SetActive(true);
    }

    /// <summary>
    /// Button names must match the case labels exactly; an unknown name still plays the click sound
    /// but changes nothing else.
    /// </summary>
    public void CharacterSelectionButtons(string name)
    {
        GameObject.FindGameObjectWithTag("CharacterSelection").GetComponent<AudioSource>().PlayOneShot(buttonSound);

        switch(name)
        {
            case "Flash1":
                characterIndex = 1;
                levelScreen.SetActive(true);
                WatchDog._iswin = true;
                break;

            case "Flash2":
                characterIndex = 2;
                levelScreen.SetActive(true);

                // PlayerPrefs.GetInt returns 0 for a missing key, so the WatchDog flag is set
                // unless the key has been saved as exactly 1.
                if (PlayerPrefs.GetInt("removeadd") == 1)
                {

                }
                else
                {
                    WatchDog._iswin = true;
                }
                
                break;

            case "Character Back":
              
                characterScreen.SetActive(false);
                mainMenu.SetActive(true);

                
                if (PlayerPrefs.GetInt("removeadd") == 1)
                {

                }
                else
                {
                    WatchDog._isback = true;
                }
                
                
                break;
        }
    }

    /// <summary>
    /// Dispatches on the button's name string, and the click sound always plays first through the
    /// main menu's AudioSource.
    /// </summary>
    public void OnButton(string name)
    {
        mainMenu.GetComponent<AudioSource>().PlayOneShot(buttonSound);

        switch(name)
        {
            case "Play":
                characterScreen.SetActive(true);
                mainMenu.SetActive(false);
                break;

            case "Exit":
                WatchDog._isback = true;
                exitScreen.SetActive(true);
                break;

            case "Settings":
                settings.SetActive(true);
                break;

            case "Cross":
                WatchDog._isback = true;
                settings.SetActive(false);
                break;

            case "Rate Us":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
                break;

            case "More Apps":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
                break;

            case "Joker":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");
                break;

            case "Zombies":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gamethree");
                break;


            case "Yes":
                Application.Quit();
                break;

            // Sets survivalMode to true and leaves levelIndex untouched, so whatever value it had
            // before is still stored.
            case "Survive":
                survivalMode = true;
                loading.SetActive(true);
                levelScreen.SetActive(false);
                break;

            case "No":
                exitScreen.SetActive(false);
                break;

            // Goes back one step to character selection, showing the preview model together with
            // its screen.
            case "Level Back":
                characterPreview.SetActive(true);
                characterScreen.SetActive(true);
                levelScreen.SetActive(false);
                WatchDog._isback = true;

                break;

            // The loading panel opens whatever the preference holds; only the WatchDog flag
            // depends on it.
            case "LevelNext":

                if (PlayerPrefs.GetInt("removeadd") == 1)
                {

                }
                else
                {
                    WatchDog._isLevelOver = true;
                }


                    loading.SetActive(true);
                levelScreen.SetActive(false);
                break;

            // Changing the sliders' values is enough, because Update copies volumeSlider into
            // volumeValue on the next frame.
            case "Reset":
                musicSlider.GetComponent<Slider>().value = 0.5f;
                volumeSlider.GetComponent<Slider>().value = 1f;
                break;

            case "Privacy Policy":
                Application.OpenURL("https://studio.example/privacy-policy.html");
                break;
        }

    }
}

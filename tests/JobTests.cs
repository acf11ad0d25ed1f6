/*
 * Drives each feature of the game end to end through PlayTest: Load or StartGame builds a scene,
 * Click sends a button's message to a named object, Wait advances the engine in 0.02 s frames, and
 * Obj, Enemies and Printed read back objects and console output. Timings are checked by pairs of
 * waits that bracket a delay, such as 3.9 s then 0.2 s for a change due near 4 s. Each test starts
 * from the prefs and statics that the PlayTest constructor resets, and tests never run in parallel
 * because they share those statics. Values set before Load or StartGame, like gunIndex or Current
 * Cash, are what the scene sees when it is built.
 */
using System.Linq;
using System.Text.RegularExpressions;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>One test for each job of the game, played through the scenes as the host builds them.</summary>
public class JobTests : PlayTest
{
    [Fact]
    public void Job01_MainMenu()
    {
        Load("Menu");
        Click("MenuHandler", "OnButton", "Settings");
        Assert.True(Obj("Settings").activeSelf);
        Click("MenuHandler", "OnButton", "Cross");
        Assert.False(Obj("Settings").activeSelf);
        Click("MenuHandler", "OnButton", "Exit");
        Assert.True(Obj("ExitScreen").activeSelf);
        Click("MenuHandler", "OnButton", "No");
        Assert.False(Obj("ExitScreen").activeSelf);
        // Each of the five link buttons is expected to print one OpenURL line through the stub, so
        // the captured output must hold exactly five https addresses.
        string opened = Printed(() =>
        {
            foreach (string link in new[] { "Rate Us", "More Apps", "Joker", "Zombies", "Privacy Policy" })
            {
                Click("MenuHandler", "OnButton", link);
            }
        });
        Assert.Equal(5, Regex.Matches(opened, "OpenURL https://").Count);
        Obj("MusicSlider").GetComponent<Slider>().value = 0.1f;
        Obj("EffectsSlider").GetComponent<Slider>().value = 0.3f;
        // One frame lets the menu apply the slider values; the effects slider, not the music one,
        // is expected to set the MainMenu source, hence 0.3.
        Wait(0.02f);
        Assert.Equal(0.3f, Obj("MainMenu").GetComponent<AudioSource>().volume);
        // Reset is expected to restore the defaults: 0.5 for music and 1 for effects.
        Click("MenuHandler", "OnButton", "Reset");
        Assert.Equal(0.5f, Obj("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(1f, Obj("EffectsSlider").GetComponent<Slider>().value);
        Click("MenuHandler", "OnButton", "Play");
        Assert.True(Obj("CharacterScreen").activeSelf);
        Assert.False(Obj("MainMenu").activeSelf);
        // Yes answers the exit screen and reaches Application.Quit, whose stub raises
        // Engine.QuitRequested.
        Click("MenuHandler", "OnButton", "Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Job02_CharacterPick()
    {
        Load("Menu");
        Click("MenuHandler", "OnButton", "Play");
        // Flash2 stores character 2 and moves on to the level screen; Flash1 then overwrites the
        // index with 1.
        Click("MenuHandler", "CharacterSelectionButtons", "Flash2");
        Assert.Equal(2, MenuHandler.characterIndex);
        Assert.True(Obj("LevelScreen").activeSelf);
        Click("MenuHandler", "CharacterSelectionButtons", "Flash1");
        Assert.Equal(1, MenuHandler.characterIndex);
        Click("MenuHandler", "CharacterSelectionButtons", "Character Back");
        Assert.False(Obj("CharacterScreen").activeSelf);
        Assert.True(Obj("MainMenu").activeSelf);
    }

    [Fact]
    public void Job03_WeaponBrowseBuyAndConfirm()
    {
        // 1500 covers both purchases: OnBuy 1 costs 500 (1500 → 1000) and OnBuy 2 costs 1000 (1000
        // → 0), so the third OnBuy finds 0 cash and shows LowCash.
        PlayerPrefs.SetInt("Current Cash", 1500);
        Load("Menu");
        Click("MenuHandler", "OnButton", "Play");
        Click("CharacterScreen", "OnButton", "Next Car");
        // Next Car from the first weapon shows Weapon2, which is not yet owned, so the Next button
        // stays hidden.
        Assert.True(Obj("Weapon2").activeSelf);
        Assert.False(Obj("NextButton").activeSelf);
        Click("CharacterScreen", "OnBuy", 1);
        Assert.Equal(1000, PlayerPrefs.GetInt("Current Cash"));
        Assert.True(Obj("NextButton").activeSelf);
        Assert.False(Obj("WeaponButton2").transform.GetChild(0).gameObject.activeSelf);
        // Two steps back from Weapon2 pass the first weapon and wrap to Weapon3, so the list has
        // three entries and wraps from first to last.
        Click("CharacterScreen", "OnButton", "Previous Car");
        Click("CharacterScreen", "OnButton", "Previous Car");
        Assert.True(Obj("Weapon3").activeSelf);
        Assert.False(Obj("NextButton").activeSelf);
        // OnBuy n buys the weapon shown as Weapon(n+1); buying index 2 raises Cars Unlocked to 3.
        Click("CharacterScreen", "OnBuy", 2);
        Assert.Equal(3, PlayerPrefs.GetInt("Cars Unlocked"));
        Click("CharacterScreen", "OnBuy", 1);
        Assert.True(Obj("LowCash").activeSelf);
        // The LowCash notice is expected to last about 2 s: still shown at 1.9 s, hidden by 2.1 s.
        Wait(1.9f);
        Assert.Equal("0", Obj("Coins").GetComponent<Text>().text);
        Assert.True(Obj("LowCash").activeSelf);
        Wait(0.2f);
        Assert.False(Obj("LowCash").activeSelf);
        // Next with Weapon3 shown stores gunIndex 3 for the game scene.
        Click("CharacterScreen", "OnButton", "Next");
        Assert.Equal(3, CharacterSelectionHandler.gunIndex);
        Assert.True(Obj("LevelScreen").activeSelf);
        Click("CharacterScreen", "OnButton", "Back");
        Assert.True(Obj("MainMenu").activeSelf);
        Assert.False(Obj("CharacterScreen").activeSelf);
    }

    [Fact]
    public void Job04_LevelPick()
    {
        // With three levels unlocked, a level's second child is hidden up to Level3 and shown from
        // Level4 on.
        PlayerPrefs.SetInt("Levels Unlocked", 3);
        Load("Menu");
        Click("MenuHandler", "OnButton", "Play");
        Click("MenuHandler", "CharacterSelectionButtons", "Flash1");
        Assert.False(Obj("Level3").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Obj("Level4").transform.GetChild(1).gameObject.activeSelf);
        Click("MenuHandler", "OnButton", "Level Back");
        Assert.False(Obj("LevelScreen").activeSelf);
        Assert.True(Obj("CharacterScreen").activeSelf);
        // survivalMode is raised first to show that choosing a story level clears it, while
        // Survive sets it again.
        MenuHandler.survivalMode = true;
        Click("MenuHandler", "OnLevelButton", 2);
        Assert.Equal(2, MenuHandler.levelIndex);
        Assert.False(MenuHandler.survivalMode);
        Assert.True(Obj("Loading").activeSelf);
        Click("MenuHandler", "OnButton", "Survive");
        Assert.True(MenuHandler.survivalMode);
    }

    [Fact]
    public void Job05_Loading()
    {
        Load("Menu");
        Click("MenuHandler", "OnButton", "Play");
        Click("MenuHandler", "OnLevelButton", 1);
        // The menu is expected to stay on the loading screen about 4 s before the game scene
        // replaces it.
        Wait(3.9f);
        Assert.NotNull(GameObject.Find("MenuHandler"));
        Wait(0.2f);
        Assert.NotNull(GameObject.Find("GameController"));

        Load(Scenes.CutSceneName);
        // Showing Loading in the cut scene starts a switch of about 1 s to the game, which is
        // expected to print a line containing banner hidden.
        Obj("Loading").SetActive(true);
        Wait(0.9f);
        Assert.NotNull(GameObject.Find("CutScene"));
        Assert.Contains("banner hidden", Printed(() => Wait(0.2f)));
        Assert.NotNull(GameObject.Find("GameController"));
    }

    [Fact]
    public void Job06_GameStartAndObjective()
    {
        // gunIndex picks the body texture and effects: 3 gives Black with EyesEffect shown, 1
        // gives Red with it hidden.
        CharacterSelectionHandler.gunIndex = 3;
        StartGame(3);
        // Obj throws if any of Level1 to Level10 is missing, so all ten must exist, and Level3
        // must be the one active.
        Assert.Equal(new[] { "Level3" }, Enumerable.Range(1, 10).Select(i => Obj("Level" + i)).Where(g => g.activeSelf).Select(g => g.name));
        Assert.Equal("Level 3: defeat 1 enemy", Obj("ObjectiveText").GetComponent<Text>().text);
        Assert.Equal("Black", Obj("Body").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture.name);
        Assert.True(Obj("EyesEffect").activeSelf);

        CharacterSelectionHandler.gunIndex = 1;
        StartGame(3, survival: true);
        Assert.True(Obj("Survival").activeSelf);
        Assert.StartsWith("Survival", Obj("ObjectiveText").GetComponent<Text>().text);
        Assert.Equal("Red", Obj("Body").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture.name);
        Assert.False(Obj("EyesEffect").activeSelf);
        // The objective panel holds time at 0 until OnObjectiveNext hides it and sets the scale
        // back to 1.
        Assert.Equal(0f, Time.timeScale);
        Click("GameController", "OnObjectiveNext");
        Assert.False(Obj("Objective").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job07_StoryLevel()
    {
        // Starting a game is expected to reset player health to 100 whatever it was before.
        PlayerReaction.playerHealth = 5;
        StartGame(1);
        Assert.Equal(100, PlayerReaction.playerHealth);
        Assert.Equal("1", Obj("TargetCount").GetComponent<Text>().text);
        // The single enemy is expected at x between 7.8 and 8 after the one frame that Load steps.
        Assert.InRange(Assert.Single(Enemies).transform.position.x, 7.8f, 8f);
        Enemies[0].GetComponent<EnemyHealthHandler>().ReduceHealth(100);
        // The win screen is expected about 4 s after the kill; it stops time, pays 100 cash and
        // unlocks level 2.
        Wait(3.9f);
        Assert.False(Obj("LevelWin").activeSelf);
        Wait(0.2f);
        Assert.True(Obj("LevelWin").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels Unlocked"));
    }

    [Fact]
    public void Job08_PlayerAttacks()
    {
        StartGame(1);
        // After 2 s the enemy is within reach; three hits of 25 (punch, kick, blast) take it from
        // 100 to 25.
        Wait(2f);
        var health = Enemies[0].GetComponent<EnemyHealthHandler>();
        Click("Canvas", "Punch");
        Assert.True(Obj("Hand1").activeSelf || Obj("Hand2").activeSelf);
        // The punch hand is expected to show for under 0.55 s, the kick's hurt point for under
        // 1.55 s.
        Wait(0.55f);
        Assert.False(Obj("Hand1").activeSelf || Obj("Hand2").activeSelf);
        Click("Canvas", "Kick");
        Assert.True(Obj("FootHurtPoint").activeSelf);
        Wait(1.55f);
        Assert.False(Obj("FootHurtPoint").activeSelf);
        // F starts the energy attack: the body effect is up by 0.46 s, and the blast, found by its
        // RangeBlast tag, appears between 0.46 and 0.56 s.
        Engine.Press(KeyCode.F);
        Wait(0.46f);
        Assert.True(Obj("EnergyBody").activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("RangeBlast"));
        Wait(0.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("RangeBlast"));
        Assert.Equal(25f, health.currentHealth);
    }

    [Fact]
    public void Job09_SpeedModeAndSlowMotion()
    {
        StartGame(1);
        var stick = Obj("Joystick").GetComponent<InvectorJoystick>();
        var blur = Obj("MainCamera").GetComponent<MotionBlur>();
        // G turns on speed mode with an extra move speed of 20 and shows the SpeedNo button.
        Engine.Press(KeyCode.G);
        Wait(0.02f);
        Assert.Equal(20f, Obj("Player").GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed);
        Assert.True(Obj("SpeedNo").activeSelf);
        // Motion blur follows forward stick input: 0.4 leaves it off, 0.6 turns it on, and it is
        // expected off again within about 1 s.
        stick.yVal = 0.4f;
        Wait(0.02f);
        Assert.False(blur.enabled);
        stick.yVal = 0.6f;
        Wait(0.02f);
        Assert.True(blur.enabled);
        Assert.True(Obj("BlurParticles").activeSelf);
        Wait(1.05f);
        Assert.False(blur.enabled);
        // BlurMode then BlurStop ends speed mode, dropping the extra speed to 2 and showing
        // SpeedYes.
        Click("Canvas", "BlurMode");
        Click("Canvas", "BlurStop");
        Assert.Equal(2f, Obj("Player").GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed);
        Assert.True(Obj("SpeedYes").activeSelf);
        // Slow motion is expected to hold time at 0.5 for about 4 s before restoring 1.
        PlayerControls.slowMotion = true;
        Wait(0.02f);
        Assert.Equal(0.5f, Time.timeScale);
        Wait(3.9f);
        Assert.Equal(0.5f, Time.timeScale);
        Wait(0.2f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job10_EnemyChaseAndStrike()
    {
        // Stop distances from the player for the enemies of levels 1 to 3; each measured distance
        // must fall within 0.1 below its value.
        float[] stops = { 1f, 1.8f, 2.5f };
        for (int level = 1; level <= 3; level++)
        {
            StartGame(level);
            GameObject enemy = Enemies[0];
            // The enemy is moved far off and must stay at x = 30 for the first 0.1 s before it is
            // seen walking.
            enemy.transform.position = new Vector3(30, 0, 0);
            Wait(0.1f);
            Assert.Equal(30f, enemy.transform.position.x);
            PlayerPrefs.SetInt("Levels Unlocked", 1);
            Wait(0.1f);
            Assert.True(enemy.GetComponent<Animator>().GetBool("Walking"));
            // Up to 1000 frames (20 s) are allowed for the enemy to reach the player, seen when
            // its second child becomes active.
            for (int i = 0; i < 1000 && !enemy.transform.GetChild(1).gameObject.activeSelf; i++)
            {
                Wait(0.02f);
            }
            float distance = Vector3.Distance(enemy.transform.position, Obj("Player").transform.position);
            Assert.InRange(distance, stops[level - 1] - 0.1f, stops[level - 1]);
            // One frame after that child shows, the player has lost 20 (100 → 80); the child is
            // hidden within 1 s, and a second hit within the next 3 s takes 80 → 60.
            Wait(0.02f);
            Assert.Equal(80f, PlayerReaction.playerHealth);
            Wait(1f);
            Assert.False(enemy.transform.GetChild(1).gameObject.activeSelf);
            Wait(3f);
            Assert.Equal(60f, PlayerReaction.playerHealth);
            // Clears prefs so each level's round starts as a fresh test would, since one test
            // instance runs all three.
            PlayerPrefs.DeleteAll();
        }
    }

    [Fact]
    public void Job11_EnemyDamage()
    {
        // Enemy health expected after a punch, a kick and a fireball at levels 1 to 3; the health
        // bar must show that value divided by 100, e.g. 35 → 0.35.
        float[] healths = { 25f, 35f, 70f };
        for (int level = 1; level <= 3; level++)
        {
            StartGame(level);
            Wait(3f);
            var health = Enemies[0].GetComponent<EnemyHealthHandler>();
            Click("Canvas", "Punch");
            Wait(0.1f);
            Click("Canvas", "Kick");
            Wait(0.1f);
            Click("Canvas", "FireBall");
            Wait(0.6f);
            Assert.Equal(healths[level - 1], health.currentHealth);
            Assert.Equal(healths[level - 1] / 100, health.healthbar.GetComponent<Image>().fillAmount);
        }
    }

    [Fact]
    public void Job12_PlayerDamageDeathAndGameOver()
    {
        StartGame(1);
        Wait(2f);
        // By 2 s the enemy has struck once, leaving 80 and a bar fill of 0.8.
        Assert.Equal(80f, PlayerReaction.playerHealth);
        Assert.Equal(0.8f, Obj("HealthBar").GetComponent<Image>().fillAmount);
        // Zero health is expected to act within one frame: Dead set, collider off and time halved;
        // the game over screen follows about 6 s later and stops time.
        PlayerReaction.playerHealth = 0;
        Wait(0.02f);
        Assert.True(Obj("Player").GetComponent<Animator>().GetBool("Dead"));
        Assert.False(Obj("Player").GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(0.5f, Time.timeScale);
        Wait(5.9f);
        Assert.False(Obj("GameOver").activeSelf);
        Wait(0.2f);
        Assert.True(Obj("GameOver").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Job13_LowHealthPrompt()
    {
        StartGame(1);
        // The enemy is sent 100 away so that no hit changes the health the prompt reacts to.
        Enemies[0].transform.position = new Vector3(100, 0, 0);
        PlayerReaction.playerHealth = 5;
        Wait(0.02f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("LowHealth").activeSelf);
        // Watching the ad adds 20 health after about 1 s (5 → 25), hides the prompt and resumes
        // time.
        Click("GameController", "OnWatchAd");
        Wait(0.9f);
        Assert.Equal(5f, PlayerReaction.playerHealth);
        Wait(0.2f);
        Assert.Equal(25f, PlayerReaction.playerHealth);
        Assert.False(Obj("LowHealth").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job14_InGameMenu()
    {
        StartGame(1);
        Click("Canvas", "OnButton", "pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("PauseMenu").activeSelf);
        Click("Canvas", "OnButton", "Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Obj("PauseMenu").activeSelf);
        // The Volume slider is expected to drive the main camera's audio within a frame.
        Obj("Volume").GetComponent<Slider>().value = 0.4f;
        Wait(0.02f);
        Assert.Equal(0.4f, Obj("MainCamera").GetComponent<AudioSource>().volume);
        GameObject controller = Obj("GameController");
        // Restart reloads the game scene, so a new GameController object replaces the one kept.
        Click("Canvas", "OnButton", "Restart");
        Wait(0.02f);
        Assert.NotSame(controller, Obj("GameController"));
        // Next from level 9 loads Level10; Next from level 10 leads back to the menu scene.
        MenuHandler.levelIndex = 9;
        Click("Canvas", "OnButton", "Next");
        Wait(0.02f);
        Assert.True(Obj("Level10").activeSelf);
        Click("Canvas", "OnButton", "Next");
        Wait(0.02f);
        Assert.NotNull(GameObject.Find("MenuHandler"));
        StartGame(1);
        Click("Canvas", "OnButton", "Main Menu");
        Wait(0.02f);
        Assert.NotNull(GameObject.Find("MenuHandler"));
    }

    [Fact]
    public void Job15_SurvivalWaves()
    {
        // Survival also resets health to 100 and places the player at the first child of Survival.
        PlayerReaction.playerHealth = 5;
        StartGame(1, survival: true);
        Assert.Equal(100f, PlayerReaction.playerHealth);
        Assert.Equal(Obj("Survival").transform.GetChild(0).position, Obj("Player").transform.position);
        // The player is moved away so spawned enemies cannot reach it; no enemy spawns while the
        // objective panel is up.
        Obj("Player").transform.position = new Vector3(1000, 0, 0);
        Wait(2f);
        Assert.Empty(Enemies);
        Click("GameController", "OnObjectiveNext");
        // Times from OnObjectiveNext: one enemy by 1.1 s, two by 2.1 s, still two at 9.9 s, four
        // by 10.2 s, five by 17.3 s and still five at 18.4 s.
        Wait(1.1f);
        Assert.Single(Enemies);
        Wait(1f);
        Assert.Equal(2, Enemies.Length);
        Wait(7.8f);
        Assert.Equal(2, Enemies.Length);
        Wait(0.3f);
        Assert.Equal(4, Enemies.Length);
        Wait(7.1f);
        Assert.Equal(5, Enemies.Length);
        Wait(1.1f);
        Assert.Equal(5, Enemies.Length);
        // One kill in survival is expected to show 1 in TargetCount.
        Enemies[0].GetComponent<EnemyHealthHandler>().ReduceHealth(100);
        Wait(0.04f);
        Assert.Equal("1", Obj("TargetCount").GetComponent<Text>().text);
    }

    [Fact]
    public void Job16_SurvivalSpawnerNearThePlayer()
    {
        // Registers a scene holding the player, the enemy prefabs and an EnemyManager with two
        // spawn points, Near at x = 6 and Far at z = 14.
        Engine.Register("Spawner", () =>
        {
            GameObject[] kinds = Scenes.EnemyPrefabs();
            GameObject player = Scenes.PlayerAndControls();
            // The test sets the health that the spawner reads; no hit changes it.
            Object.Destroy(player.GetComponent<PlayerReaction>());
            var spawner = Scenes.Make("Spawner").AddComponent<EnemyManager>();
            spawner.player = player.transform;
            spawner.enemy = kinds;
            spawner.enemyCounter = Scenes.Make("Killed");
            spawner.enemyCounter.AddComponent<Text>();
            spawner.enemyCountName = Scenes.Make("KilledName");
            spawner.enemyCountName.AddComponent<Text>();
            Scenes.Make("Near", spawner.gameObject).transform.position = new Vector3(6, 0, 0);
            Scenes.Make("Far", spawner.gameObject).transform.position = new Vector3(0, 0, 14);
        });
        // At zero player health the spawner is expected to create nothing for 3.1 s.
        PlayerReaction.playerHealth = 0;
        Load("Spawner");
        Wait(3.1f);
        Assert.Empty(Enemies);
        PlayerReaction.playerHealth = 100;
        // Once health is back, up to 200 frames (4 s) are allowed for the first enemy, which must
        // appear at Near (x = 6), not Far.
        for (int i = 0; i < 200 && Enemies.Length == 0; i++)
        {
            Wait(0.02f);
        }
        Assert.Equal(6f, Assert.Single(Enemies).transform.position.x);
        // Two more enemies are expected within 6.1 s, and no fourth in the 3 s after.
        Wait(6.1f);
        Assert.Equal(3, Enemies.Length);
        Wait(3f);
        Assert.Equal(3, Enemies.Length);
    }

    [Fact]
    public void Job17_Cutscene()
    {
        Load(Scenes.CutSceneName);
        var blur = Obj("Camera").GetComponent<MotionBlur>();
        // Times from load: Flash appears near 4 s, blur is on with time at 0.5 by 10.1 s, time is
        // back to 1 by 20.1 s, blur is off by 22.1 s, and by 23.6 s the camera's audio is disabled
        // and Loading is shown.
        Wait(3.9f);
        Assert.False(Obj("Flash").activeSelf);
        Wait(0.2f);
        Assert.True(Obj("Flash").activeSelf);
        Wait(6f);
        Assert.True(blur.enabled);
        Assert.Equal(0.5f, Time.timeScale);
        Wait(10f);
        Assert.Equal(1f, Time.timeScale);
        Wait(2f);
        Assert.False(blur.enabled);
        Assert.False(Obj("Loading").activeSelf);
        Wait(1.5f);
        Assert.False(Obj("Camera").GetComponent<AudioSource>().enabled);
        Assert.True(Obj("Loading").activeSelf);
        // OnFlashEnd is expected to play Knockdown on Enemy1 to Enemy3 and disable the Flash
        // object's spline controller.
        Click("CutScene", "OnFlashEnd");
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal("Knockdown", Obj("Enemy" + i).GetComponent<Animator>().playedState));
        Assert.False(Obj("Flash").GetComponent<SplineController>().enabled);
    }

    [Fact]
    public void Job18_Ads()
    {
        Load("Menu");
        // With all six ad flags raised, one frame is expected to print five interstitials and one
        // rewarded video and then clear the flags, so the next frame prints nothing.
        WatchDog._isback = WatchDog._ispause = WatchDog._iswin = WatchDog._isLevelOver = WatchDog._islose = WatchDog._isrewardedVid = true;
        string shown = Printed(() => Wait(0.02f));
        Assert.Equal(5, Regex.Matches(shown, "interstitial").Count);
        Assert.Single(Regex.Matches(shown, "rewarded video"));
        Assert.Empty(Printed(() => Wait(0.02f)));
        // With removeadd at 1, choosing a character and LevelNext must raise neither the win nor
        // the level-over flag; at 0, choosing a character raises _iswin.
        PlayerPrefs.SetInt("removeadd", 1);
        Click("MenuHandler", "OnButton", "Play");
        Click("MenuHandler", "CharacterSelectionButtons", "Flash2");
        Click("MenuHandler", "OnButton", "LevelNext");
        Assert.False(WatchDog._iswin || WatchDog._isLevelOver);
        PlayerPrefs.SetInt("removeadd", 0);
        Click("MenuHandler", "CharacterSelectionButtons", "Flash2");
        Assert.True(WatchDog._iswin);

        StartGame(1);
        // The NoAd notice is expected to show for about 3 s after the game starts.
        Wait(2.9f);
        Assert.True(Obj("NoAd").activeSelf);
        Wait(0.2f);
        Assert.False(Obj("NoAd").activeSelf);
    }
}

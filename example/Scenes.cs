/*
 * Builds the three scenes in code and registers each builder by name, so Register has to run
 * before the first scene load. Each builder creates objects with Make, adds the project's scripts
 * and components, and assigns the public fields those scripts read. Screens, prefabs and pop-ups
 * are left inactive until a script turns them on. Builders run while the engine holds back Awake,
 * so every reference is wired before any script wakes. Game reuses EnemyPrefabs and
 * PlayerAndControls, then wires the levels, survival waves and controller to what they return.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The host's scenes, built in code where Unity would load scene files: the project's scripts on the
/// objects they look up, with their fields wired. Art is blank; prefabs wait under an inactive object.
/// </summary>
public static class Scenes
{
    public const string CutSceneName = "CutScene";

    /// <summary>
    /// Load prints a message and keeps the current scene for any name without a builder here.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Game", Game);
        Engine.Register(CutSceneName, CutScene);
    }

    /// <summary>An object of the scene, under parent when one is given.</summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // With no parent this calls SetParent(null), which leaves the object at the top level.
        g.transform.SetParent(parent?.transform);
        // The flag is set after parenting; while a scene is built this only records it, and a
        // child left active still counts as inactive under an inactive parent.
        g.SetActive(active);
        return g;
    }

    static GameObject Label(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = Make(name, parent, active: active);
        // Text is what the show command prints for each active object that has one.
        g.AddComponent<Text>();
        return g;
    }

    static GameObject Bar(string name, GameObject parent, float value)
    {
        GameObject g = Make(name, parent);
        // The slider starts at the given value, e.g. 1 for effects and 0.5 for music in the menu.
        g.AddComponent<Slider>().value = value;
        return g;
    }

    /// <summary>
    /// Only MainCamera, MainMenu and MenuHandler start active; every other screen waits for a
    /// script to switch it on.
    /// </summary>
    static void Menu()
    {
        Make("MainCamera", tag: "MainCamera").AddComponent<AudioSource>();
        GameObject mainMenu = Make("MainMenu", tag: "MainMenu");
        mainMenu.AddComponent<AudioSource>();
        GameObject settings = Make("Settings", active: false);
        GameObject loading = Make("Loading", active: false);
        loading.AddComponent<LoadingHandler>();

        GameObject levelScreen = Make("LevelScreen", active: false);
        // Index i holds the button for level i + 1, each with a Label and a Lock child.
        var levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels[i] = Make("Level" + (i + 1), levelScreen);
            Make("Label", levels[i]);
            Make("Lock", levels[i]);
        }
        levelScreen.AddComponent<LevelSelectionHandler>().levels = levels;

        GameObject characterScreen = Make("CharacterScreen", tag: "CharacterSelection", active: false);
        characterScreen.AddComponent<AudioSource>();
        GameObject preview = Make("Preview", characterScreen);
        var weapons = new GameObject[3];
        var buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            weapons[i] = Make("Weapon" + (i + 1), preview);
            buttons[i] = Make("WeaponButton" + (i + 1), characterScreen);
            // Each weapon button gets three lock children, Lock1 to Lock3.
            for (int k = 1; k <= 3; k++)
            {
                Make("Lock" + k, buttons[i]);
            }
        }
        GameObject lowCash = Make("LowCash", characterScreen, active: false);
        lowCash.AddComponent<LowCashHandler>();
        var characters = characterScreen.AddComponent<CharacterSelectionHandler>();
        characters.weapons = weapons;
        characters.carsButtons = buttons;
        characters.levelScreen = levelScreen;
        characters.loadingScreen = loading;
        characters.nextButton = Make("NextButton", characterScreen);
        characters.notEnoughCash = lowCash;
        characters.coins = Label("Coins", characterScreen);
        characters.buttonSound = new AudioClip();
        characters.mainMenu = mainMenu;
        characters.characterPreview = preview;

        GameObject handler = Make("MenuHandler");
        // WatchDog polls the static ad flags each Update, so the menu needs it on an object that
        // starts active.
        handler.AddComponent<WatchDog>();
        var menu = handler.AddComponent<MenuHandler>();
        menu.mainMenu = mainMenu;
        menu.exitScreen = Make("ExitScreen", active: false);
        menu.levelScreen = levelScreen;
        menu.loading = loading;
        menu.settings = settings;
        menu.characterScreen = characterScreen;
        menu.volumeSlider = Bar("EffectsSlider", settings, 1f);
        menu.musicSlider = Bar("MusicSlider", settings, 0.5f);
        menu.buttonSound = new AudioClip();
        menu.characterPreview = preview;
    }

    /// <summary>An enemy prefab: its detection script's hurt collider reaches the player from its stopping distance.</summary>
    public static GameObject Enemy<TDetection, TReaction>(string name, float reach, GameObject parent)
        where TDetection : MonoBehaviour, new() where TReaction : MonoBehaviour, new()
    {
        // Tagged "Enemy"; under the inactive Prefabs holder the template's own scripts stay
        // asleep.
        GameObject enemy = Make(name, parent, "Enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CapsuleCollider>();
        var health = enemy.AddComponent<EnemyHealthHandler>();
        health.healthbar = Make("EnemyHealth", enemy);
        health.healthbar.AddComponent<Image>();
        health.deathAward = new AudioClip();
        ((dynamic)enemy.AddComponent<TReaction>()).hitSound = new AudioClip();
        // The hand starts inactive, and the engine tests triggers only on active objects with
        // enabled colliders, so it can touch the player only after a script activates it.
        GameObject hand = Make("Hand", enemy, "EnemyHand", false);
        hand.AddComponent<Collider>().radius = reach;
        dynamic detection = enemy.AddComponent<TDetection>();
        detection.enemy = enemy;
        detection.hurtCollider = hand;
        return enemy;
    }

    /// <summary>The three enemy kinds, under an inactive holder.</summary>
    public static GameObject[] EnemyPrefabs()
    {
        // Instantiate gives a copy of a root prefab no parent, so each clone keeps its active
        // flag, becomes a top-level active object and gets "(Clone)" added to its name.
        GameObject prefabs = Make("Prefabs", active: false);
        // Order matters: Game picks kinds by index, 0 Civilian (reach 1), 1 Stoneman (1.8), 2
        // Superhero (2.5).
        return new[]
        {
            Enemy<PlayerDetectionCivilian, CivilianReaction>("Civilian", 1f, prefabs),
            Enemy<PlayerDetectionStoneman, StonemanReaction>("Stoneman", 1.8f, prefabs),
            Enemy<PlayerDetectionSuperhero, SuperHeroReaction>("Superhero", 2.5f, prefabs)
        };
    }

    /// <summary>The player, its hit colliders (reaching an enemy at the longest stopping distance) and the main camera.</summary>
    public static GameObject PlayerAndControls()
    {
        GameObject camera = Make("MainCamera", tag: "MainCamera");
        camera.AddComponent<AudioSource>();
        // Blur and the follow camera start disabled, leaving scripts to turn them on.
        camera.AddComponent<MotionBlur>().enabled = false;
        camera.AddComponent<v3rdPersonCamera>().enabled = false;

        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<Animator>();
        player.AddComponent<PlayerReaction>().hitSound = new AudioClip();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Invector.vThirdPersonMotor>();
        Make("Body", player).AddComponent<SkinnedMeshRenderer>();
        var colour = player.AddComponent<FlashColorSelector>();
        colour.flashColor = new[] { new Texture { name = "Red" }, new Texture { name = "Blue" }, new Texture { name = "Black" } };
        colour.eyesEffect = Make("EyesEffect", player, active: false);
        foreach (string hit in new[] { "Hand1", "Hand2", "FootHurtPoint" })
        {
            // Each hit collider's tag matches its name, and its radius is 2.2.
            Make(hit, player, hit).AddComponent<Collider>().radius = 2.2f;
        }

        GameObject canvas = Make("Canvas");
        var controls = canvas.AddComponent<PlayerControls>();
        controls.hitSound = new AudioClip();
        controls.cam = camera;
        controls.blurParticles = Make("BlurParticles", canvas);
        controls.energyBody = Make("EnergyBody", player, active: false);
        // The fireball template sits under an inactive holder, so its radius-3 RangeBlast collider
        // triggers only on instantiated copies.
        controls.fireBall = Make("FireBall", Make("FireBallPrefab", active: false), "RangeBlast");
        controls.fireBall.AddComponent<Collider>().radius = 3f;
        controls.fireBallPosition = Make("FireBallPosition", player);
        // Named "Joystick" so the host's stick command can find it.
        controls.joystickThumb = Make("Joystick", canvas);
        controls.joystickThumb.AddComponent<InvectorJoystick>();
        controls.flashSpeedYes = Make("SpeedYes", canvas);
        controls.flashSpeedNo = Make("SpeedNo", canvas, active: false);
        return player;
    }

    static void Game()
    {
        GameObject[] kinds = EnemyPrefabs();
        GameObject player = PlayerAndControls();
        // Find works during building because PlayerAndControls left Canvas active at the top
        // level.
        GameObject canvas = GameObject.Find("Canvas");
        var inGameMenu = canvas.AddComponent<InGameMenuHandler>();
        inGameMenu.pauseMenu = Make("PauseMenu", active: false);
        inGameMenu.volume = Bar("Volume", canvas, 1f);

        GameObject target = Make("Target", active: false);
        GameObject targetName = Label("TargetName", target);
        GameObject targetCount = Label("TargetCount", target);
        GameObject levelWin = Make("LevelWin", active: false);
        // Four spawn offsets, 8 units out along +x, -x, +z and -z.
        Vector3[] around = { new Vector3(8, 0, 0), new Vector3(-8, 0, 0), new Vector3(0, 0, 8), new Vector3(0, 0, -8) };

        var levels = new GameObject[10];
        // Indexes 0 to 9 hold the level objectives and 10 holds the survival one.
        var objectives = new string[11];
        for (int i = 0; i < 10; i++)
        {
            levels[i] = Make("Level" + (i + 1), active: false);
            var level = levels[i].AddComponent<LevelHandler>();
            level.player = player;
            level.playerPosition = Make("PlayerStart", levels[i]).transform;
            level.enemyCount = targetCount;
            level.enemyCountName = targetName;
            level.levelWin = levelWin;
            // Integer division gives one enemy for levels 1–3, two for 4–6, three for 7–9 and four
            // for level 10, which uses all four offsets in around.
            level.target = 1 + i / 3;
            level.enemies = new GameObject[level.target];
            level.spawnPoints = new GameObject[level.target];
            for (int k = 0; k < level.target; k++)
            {
                // Kinds rotate with level and slot: level 5 (i = 4) gets kinds[1] Stoneman, then
                // kinds[2] Superhero.
                level.enemies[k] = kinds[(i + k) % 3];
                level.spawnPoints[k] = Make("Spawn" + (k + 1), levels[i]);
                level.spawnPoints[k].transform.position = around[k];
            }
            // E.g. "Level 4: defeat 2 enemies"; one target gives the singular "enemy".
            objectives[i] = "Level " + (i + 1) + ": defeat " + level.target + (level.target == 1 ? " enemy" : " enemies");
        }
        objectives[10] = "Survival: defeat as many enemies as you can";

        GameObject survival = Make("Survival", active: false);
        var waves = survival.AddComponent<SurvivalModeHandler>();
        waves.player = player;
        waves.playerPosition = Make("PlayerStart", survival).transform;
        waves.enemyCounter = targetCount;
        waves.enemyCountName = targetName;
        var points = new Transform[4];
        for (int k = 0; k < 4; k++)
        {
            points[k] = Make("Spawn" + (k + 1), survival).transform;
            // Survival spawn points sit 1.25 times further out, 10 units from the centre.
            points[k].position = around[k] * 1.25f;
        }
        // Wave1 holds two Civilians at points 0 and 1, each with delay 1; Wave2 a Stoneman with
        // delay 2 at point 2 and a Superhero with delay 0 at point 3.
        waves.zombies = new List<SurvivalModeHandler.LevelEnemies>
        {
            Wave("Wave1", (1f, kinds[0], points[0]), (1f, kinds[0], points[1])),
            Wave("Wave2", (2f, kinds[1], points[2]), (0f, kinds[2], points[3]))
        };

        GameObject controller = Make("GameController", tag: "GameController");
        // A second WatchDog keeps polling the ad flags here; the flags are static, so ones raised
        // in one scene are still set in the next.
        controller.AddComponent<WatchDog>();
        var master = controller.AddComponent<LevelMasterHandler>();
        master.levels = levels;
        master.enemyTarget = target;
        master.objective = Make("Objective", active: false);
        // The objective text lives under the inactive Objective object, which MiscHandler shares
        // as objectiveScreen.
        master.text = Label("ObjectiveText", master.objective);
        master.levelObjectives = objectives;
        master.survivalMode = survival;
        var misc = controller.AddComponent<MiscHandler>();
        misc.gameOver = Make("GameOver", active: false);
        misc.healthBar = Make("HealthBar", canvas);
        misc.healthBar.AddComponent<Image>();
        misc.objectiveScreen = master.objective;
        misc.noAd = Make("NoAd");
        misc.noAd.AddComponent<NoAdHandler>();
        misc.lowHealthAd = Make("LowHealth", active: false);
    }

    static SurvivalModeHandler.LevelEnemies Wave(string name, params (float delay, GameObject prefab, Transform point)[] enemies)
    {
        // The wave keeps its enemies in the order given.
        var wave = new SurvivalModeHandler.LevelEnemies { name = name, wave = new List<SurvivalModeHandler.Enemy>() };
        foreach (var e in enemies)
        {
            wave.wave.Add(new SurvivalModeHandler.Enemy { delay = e.delay, prefab = e.prefab, spawnPoint = e.point });
        }
        return wave;
    }

    static void CutScene()
    {
        // The camera is named "Camera" but tagged MainCamera, so tag lookups still find it.
        GameObject camera = Make("Camera", tag: "MainCamera");
        camera.AddComponent<AudioSource>();
        camera.AddComponent<MotionBlur>().enabled = false;
        var handler = Make("CutScene").AddComponent<CutSceneHandler>();
        handler.cam = camera;
        handler.flash = Make("Flash", active: false);
        // Flash starts inactive, its FlashEffect child with it.
        handler.flash.AddComponent<SplineController>();
        handler.flashEffect = Make("FlashEffect", handler.flash);
        handler.loading = Make("Loading", active: false);
        handler.loading.AddComponent<LoadingHandlerMainMenu>();
        handler.enemies = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The three cut-scene enemies start active, each with an Animator.
            handler.enemies[i] = Make("Enemy" + (i + 1));
            handler.enemies[i].AddComponent<Animator>();
        }
    }
}

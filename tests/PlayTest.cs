using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example host's scenes: each test starts from fresh prefs and statics.</summary>
public abstract class PlayTest
{
    const float Frame = 0.02f;

    static PlayTest() => Scenes.Register();

    protected PlayTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        WatchDog._isback = WatchDog._ispause = WatchDog._iswin = WatchDog._isLevelOver = WatchDog._islose = WatchDog._isrewardedVid = false;
        MenuHandler.survivalMode = false;
        MenuHandler.levelIndex = 1;
        CharacterSelectionHandler.gunIndex = 1;
        PlayerReaction.playerHealth = 100;
        PlayerControls.slowMotion = false;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Frame);
    }

    protected static void StartGame(int level, bool survival = false)
    {
        MenuHandler.levelIndex = level;
        MenuHandler.survivalMode = survival;
        Load("Game");
    }

    protected static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>A click on a button wired to the method of the active object of that name.</summary>
    protected static void Click(string name, string method, object argument = null) => GameObject.Find(name).SendMessage(method, argument);

    /// <summary>The object of that name in the scene, shown or hidden.</summary>
    protected static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);

    protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}

// The example host: plays Unity's part for the project's scripts. It starts in the Menu scene and reads
// a player's input line by line (see README): clicks, waits, keys, the stick, scene loads and show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Every Step advances time by this many seconds, so a wait line runs seconds / 0.02 frames: wait
// 0.5 runs 25 frames.
const float frame = 0.02f;
Scenes.Register();
SceneManager.LoadScene("Menu");
// One frame runs before any input is read, so the menu's scripts have run Start before the first
// command.
Engine.Step(frame);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    // At most three words: the third keeps the rest of the line, spaces included, as one message
    // argument.
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
    {
        continue;
    }
    // Echoes commands read from a file or pipe, so a transcript shows each one before its output.
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line.Trim());
    }
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "wait":
            for (int i = (int)Math.Round(Number(1) / frame); i > 0 && !Engine.QuitRequested; i--)
            {
                Engine.Step(frame);
            }
            break;
        case "key":
            // The key is held for the next frame only; an unknown key name makes Enum.Parse throw.
            Engine.Press(Enum.Parse<KeyCode>(words[1]));
            break;
        case "stick":
            var stick = GameObject.Find("Joystick").GetComponent<InvectorJoystick>();
            stick.xVal = Number(1);
            stick.yVal = Number(2);
            break;
        case "load":
            SceneManager.LoadScene(words[1]);
            Engine.Step(frame);
            break;
        case "show":
            Console.WriteLine("active: " + string.Join(", ", Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf).Select(g => g.name)));
            foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
            {
                if (g.GetComponent<Text>() is Text text) Console.WriteLine("  " + g.name + ": " + text.text);
                if (g.GetComponent<Image>() is Image image) Console.WriteLine("  " + g.name + " fill: " + image.fillAmount);
                if (g.GetComponent<Slider>() is Slider slider) Console.WriteLine("  " + g.name + " value: " + slider.value);
            }
            break;
        default:
            GameObject target = GameObject.Find(words[0]);
            // Object Method [argument]: the argument goes as an int when it parses as one,
            // otherwise as text, and is null when absent; every script on the first active object
            // with that name gets the call.
            object argument = words.Length < 3 ? null : int.TryParse(words[2], out int number) ? number : words[2];
            if (target == null || words.Length < 2)
            {
                Console.WriteLine("no active object named " + words[0]);
                break;
            }
            target.SendMessage(words[1], argument);
            break;
    }
}

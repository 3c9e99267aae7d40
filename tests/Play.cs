/*
 * Helpers for the tests: Menu starts each test from a wiped save and a seeded random generator and
 * plays through the splash to the menu, while the rest look objects up and capture output.
 */
using System;
using System.IO;
using UnityEngine;

// plays the example as a player would, from a fresh save
static class Play
{
    public static playerMove Menu(int seed = 1, int gems = 0, bool tutorialDone = false)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("GEMCOUNT", gems);
        PlayerPrefs.SetInt("PLAYINGFIRST", tutorialDone ? 1 : 0);
        UnityEngine.Random.InitState(seed);
        Game.Start();
        // 5.5 s covers the splash and its load, so the level and its menu are up.
        Game.Do("wait 5.5");
        return Player;
    }

    public static playerMove Player => GameObject.FindGameObjectWithTag("Player").GetComponent<playerMove>();

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // what the game printed while these commands ran
    public static string Output(params string[] commands)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
                Game.Do(command);
        }
        finally
        {
            // The console is restored even when a command throws.
            Console.SetOut(was);
        }
        return output.ToString();
    }
}

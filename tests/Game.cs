using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the scenes that play/ builds, through the engine stand-in's host part.
/// </summary>
static class Game
{
    public static void Start(string scene)
    {
        Scenes.Register();
        Host.Start(scene);
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }

    /// <summary>
    /// Pushes the room to the exit and lets the player come to rest.
    /// </summary>
    public static void Complete()
    {
        Frames(300, KeyCode.LeftArrow);
        Frames(150);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static GameObject Named(string name) => Host.Live().First(o => o.name == name);

    public static T Find<T>() => Host.Live().Select(o => o.GetComponent<T>()).First(c => c != null);

    public static string Output(Action action)
    {
        var console = Console.Out;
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

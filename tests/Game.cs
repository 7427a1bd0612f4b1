using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes with the host's own commands, as a user types them.
static class Game
{
    static Game()
    {
        Scenes.Register();
        // The empty scenes get a marker, so that a test can tell which one opened.
        foreach (var name in new[] { "LevelSelection", "credits", "Help" })
        {
            string scene = name;
            Engine.Scenes[scene] = () => new GameObject(scene);
        }
    }

    // A first run: nothing saved, time running.
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        Engine.QuitRequested = false;
        Time.timeScale = 1;
    }

    public static string Open(string scene)
    {
        Fresh();
        return Run("load " + scene);
    }

    // Runs the commands and gives back what they logged.
    public static string Run(params string[] commands)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            foreach (var command in commands) Host.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public static string Texture(string name) { return Get<Renderer>(name).material.mainTexture.name; }

    public static GameObject Rider() { return GameObject.FindGameObjectWithTag("Player"); }
}

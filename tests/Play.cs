using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game on the example host, played by the program's own commands; keeps what
/// the game prints.
/// </summary>
public class Play
{
    public const string Right = "drag 1280 150";
    public const string Left = "drag 880 150";
    public const string Up = "drag 1080 300";
    public const string Down = "drag 1080 0";

    private readonly StringWriter _output = new StringWriter();

    public Play(bool loaded = true)
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        ApplicationController.Level = 0;
        Console.SetOut(_output);
        Host = new Host();
        if (loaded)
        {
            Do("wait 2");
        }
    }

    public Host Host { get; }

    public string Output
    {
        get { return _output.ToString(); }
    }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
        return this;
    }

    /// <summary>
    /// Wins a level from its start: a headshot on the enemy at 45 degrees right while it still
    /// stands, then two body shots on the one ahead.
    /// </summary>
    public Play WinLevel()
    {
        return Do(Right, "wait 1.5", "release", Up, "wait 0.1", "release", "click Fire", "wait 8",
            Left, "wait 1.5", "release", Down, "wait 0.1", "release", "wait 0.1",
            "click Fire", "wait 2.2", "click Fire", "wait 5");
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(component => component.name == name);
    }

    public static bool IsActive(string name)
    {
        return Find<Transform>(name) != null;
    }

    public static string[] ActiveChildren(string name)
    {
        return Find<Transform>(name).Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name).ToArray();
    }

    public static Vector3 Position(string name)
    {
        return Find<Transform>(name).position;
    }
}

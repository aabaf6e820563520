using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads a player's commands, one a line, until the input ends or the game quits,
/// then saves the player's preferences as Unity does on quitting.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        PlayerPrefs.Save();
    }
}

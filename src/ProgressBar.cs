using UnityEngine;

/// <summary>
/// The device's loading indicator, shown while ApplicationController loads a scene.
/// </summary>
public class ProgressBar
{
    public static void StartLoadIndicator()
    {
        Handheld.StartActivityIndicator();
    }

    public static void StopLoadIndicator()
    {
        Handheld.StopActivityIndicator();
    }
}

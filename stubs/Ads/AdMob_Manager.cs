// Stand-in for the AdMob ad plug-in: no ad network; it keeps whether an interstitial is loaded and
// says what it shows.
using UnityEngine;

public class AdMob_Manager
{
    private bool _showPending;

    public static AdMob_Manager Instance { get; } = new AdMob_Manager();

    /// <summary>
    /// False: this is no Android device.
    /// </summary>
    public static bool AdMobAndroidReady;

    public bool IntIsReady { get; private set; }

    /// <summary>
    /// Loads one interstitial, and shows it at once when asked to or when a show is pending.
    /// </summary>
    public void LoadInterstitial(bool showWhenLoaded)
    {
        IntIsReady = true;
        Debug.Log("Interstitial loaded");
        if (showWhenLoaded || _showPending)
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Shows and uses up the loaded interstitial; with none loaded, the show waits for the next load.
    /// </summary>
    public void ShowInterstitial()
    {
        _showPending = !IntIsReady;
        Debug.Log(IntIsReady ? "Interstitial shown" : "No interstitial ready");
        IntIsReady = false;
    }

    public void CancelInterstitial()
    {
        _showPending = false;
    }
}

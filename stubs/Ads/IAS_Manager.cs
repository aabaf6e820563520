// Stand-in for the IAS banner ad plug-in: no ad network; it says when the banners are reset.
using UnityEngine;

public class IAS_Manager
{
    public static IAS_Manager Instance { get; } = new IAS_Manager();

    public void ResetMainBanners()
    {
        Debug.Log("Main banners reset");
    }

    public void ResetBackscreenBanners()
    {
        Debug.Log("Backscreen banners reset");
    }
}

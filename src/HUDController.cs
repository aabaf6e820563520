using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Handle HUD on the go
/// Gun icon, ammo, health, reward, etc.
/// </summary>
public class HUDController : MonoBehaviour
{

    private const string _openTransitionName = "Open";

    private static HUDController _hudController;
    private static Dictionary<string, Animator> _storePanels;
    private static Dictionary<string, Animator> _storeScreens;

    /// <summary>
    /// Show stars after level win.
    /// </summary>
    public StarManager WinScreen;
    /// <summary>
    /// Show stars after game complete.
    /// </summary>
    public StarManager CompleteScreen;
    /// <summary>
    /// Zoom on gun.
    /// </summary>
    public Slider zoomSlider;
    /// <summary>
    /// Icon sprite of the selected gun.
    /// </summary>
    public Image GunIcon;
    /// <summary>
    /// UI crosshair sprite. Target to gun when pointing on enemy.
    /// </summary>
    public Image Crosshair;
    /// <summary>
    /// UI health on player.
    /// </summary>
    public Image health;
    /// <summary>
    /// UI cage and ammo show of the selected gun.
    /// </summary>
    public Text ammo;
    /// <summary>
    /// Get reward value/label.
    /// </summary>
    public Text RewardLable;
    /// <summary>
    /// Canvas panel for a Joystick.
    /// </summary>
    public RectTransform JoystickPanel;
    /// <summary>
    /// Canvas button for fire.
    /// </summary>
    public RectTransform ButtonFire;
    /// <summary>
    /// Canvas button for aim in.
    /// </summary>
    public RectTransform ButtonAim;
    /// <summary>
    /// Canvas slider for gun zoom.
    /// </summary>
    public RectTransform sliderRect;
    /// <summary>
    /// This canvas will know who is our main camera.
    /// </summary>
    public Canvas currentCanvas;
    /// <summary>
    /// Animator's  panel.
    /// </summary>
    public Animator[] panels;
    /// <summary>
    /// Animator's screens.
    /// </summary>
    public Animator[] screens;
    /// <summary>
    /// Gun sprite icons.
    /// </summary>
    public Sprite[] GunIcons;

    private string _currentScreenName;

    /// <summary>
    /// Gets the health UI.
    /// </summary>
    /// <value>The health.</value>
    public static float Health { get { return _hudController.health.fillAmount; } }

    /// <summary>
    /// Gets the reward.
    /// </summary>
    /// <value>The reward.</value>
    public static string Reward { get { return _hudController.RewardLable.text; } set { _hudController.RewardLable.text = value; } }

    public static void ShowLevelState(Enums.LevelState levelState, bool complete)
    {

        if (complete)
        {

            _hudController.CompleteScreen.ShowLevelState(levelState);

        }
        else
        {

            _hudController.WinScreen.ShowLevelState(levelState);

        }

    }

    /// <summary>
    /// Subtracts the UI health to player.
    /// </summary>
    /// <param name="demage">Demage.</param>
    public static void UpdateHealth(float demage)
    {

        // Damage is a percent: 25 takes 0.25 off the fill. The player dies only on a later hit
        // after the fill reaches 0.
        if (_hudController.health.fillAmount > 0)
        {

            _hudController.health.fillAmount -= demage / 100;

        }
        else if (_hudController.health.fillAmount <= 0)
        {

            GameController.PlayerDie();

        }

    }

    /// <summary>
    /// Adds a panel to main Canvas.
    /// </summary>
    /// <param name="panelName">Panel name.</param>
    public static void AddPanel(string panelName)
    {

        if (!string.IsNullOrEmpty(panelName) && _storePanels.ContainsKey(panelName))
        {

            _storePanels[panelName].gameObject.SetActive(true);

        }

    }

    /// <summary>
    /// Subs a panel to Canvas.
    /// </summary>
    /// <param name="panelName">Panel name.</param>
    public static void SubPanel(string panelName)
    {

        if (!string.IsNullOrEmpty(panelName) && _storePanels.ContainsKey(panelName))
        {

            _storePanels[panelName].gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Switchs the screen to visualize.
    /// </summary>
    /// <param name="screenName">Screen name.</param>
    public static void SwitchScreen(string screenName)
    {

        // An unknown screenName changes nothing. The current screen is hidden only when a valid
        // new one is shown.
        if (!string.IsNullOrEmpty(_hudController._currentScreenName) && _storeScreens.ContainsKey(screenName))
        {

            _storeScreens[_hudController._currentScreenName].gameObject.SetActive(false);
            _storeScreens[screenName].gameObject.SetActive(true);

            _hudController._currentScreenName = screenName;

        }
        else if (string.IsNullOrEmpty(_hudController._currentScreenName) && _storeScreens.ContainsKey(screenName))
        {

            _storeScreens[screenName].gameObject.SetActive(true);

            _hudController._currentScreenName = screenName;

        }

    }

    /// <summary>
    /// Hides the (main) crosshair.
    /// </summary>
    public static void HideCrosshair()
    {


        _hudController.Crosshair.gameObject.SetActive(false);

    }

    /// <summary>
    /// Shows the (main) crosshair.
    /// </summary>
    public static void ShowCrosshair()
    {

        _hudController.Crosshair.gameObject.SetActive(true);

    }

    /// <summary>
    /// Switchs the HUD to righ hand.
    /// </summary>
    public static void SwitchToRightHand()
    {

        // Mirrors x around the anchor and moves the anchors to the other bottom corner, so the
        // elements swap sides. Running it twice would mirror them again.
        float x = _hudController.JoystickPanel.anchoredPosition.x * -1;
        float y = _hudController.JoystickPanel.anchoredPosition.y;

        _hudController.JoystickPanel.anchorMin = Vector2.right;
        _hudController.JoystickPanel.anchorMax = Vector2.right;
        _hudController.JoystickPanel.anchoredPosition = new Vector2(x, y);

        x = _hudController.ButtonFire.anchoredPosition.x * -1;
        y = _hudController.ButtonFire.anchoredPosition.y;

        _hudController.ButtonFire.anchorMin = Vector2.zero;
        _hudController.ButtonFire.anchorMax = Vector2.zero;
        _hudController.ButtonFire.anchoredPosition = new Vector2(x, y);

        x = _hudController.ButtonAim.anchoredPosition.x * -1;
        y = _hudController.ButtonAim.anchoredPosition.y;

        _hudController.ButtonAim.anchorMin = Vector2.zero;
        _hudController.ButtonAim.anchorMax = Vector2.zero;
        _hudController.ButtonAim.anchoredPosition = new Vector2(x, y);

        x = _hudController.sliderRect.anchoredPosition.x * -1;
        y = _hudController.sliderRect.anchoredPosition.y;

        // Only the position is flipped here; the slider keeps its anchors.
        _hudController.sliderRect.anchoredPosition = new Vector2(x, y);


    }

    #region Button methods

    /// <summary>
    /// Opens a panel by panels name.
    /// </summary>
    /// <param name="panelName">Panel name.</param>
    public void OpenPanel(string panelName)
    {
        AddPanel(panelName);
    }

    /// <summary>
    /// Closes a panel by panels name.
    /// </summary>
    /// <param name="panelName">Panel name.</param>
    public void ClosePanel(string panelName)
    {
        SubPanel(panelName);
    }

    /// <summary>
    /// Opens the screen by screen name.
    /// </summary>
    /// <param name="screenName">Screen name.</param>
    public void OpenScreen(string screenName)
    {
        SwitchScreen(screenName);
    }

    /// <summary>
    /// Resets the joystick.
    /// </summary>
    public void ResetJoystick()
    {
        Joystick.Reset();
    }

    #endregion

    private void Initialize()
    {

        //Sets this script a main canvas (Will know the main camera)
        currentCanvas.worldCamera = ApplicationController.GetUICamera;

        _storePanels = new Dictionary<string, Animator>(panels.Length);

        for(int i = 0; i < panels.Length; i++)
        {
            // Panels and screens are looked up by GameObject name, so names must be unique.
            _storePanels.Add(panels[i].name, panels[i]);
        }

        panels = null;

        _storeScreens = new Dictionary<string, Animator>(screens.Length);

        for(int i = 0; i < screens.Length; i++)
        {
            _storeScreens.Add(screens[i].name, screens[i]);
        }

        screens = null;

        // Needs the gun from GameController.Initialize, so GameController must wake before this
        // HUD.
        zoomSlider.maxValue = GunController.Gun.SightMultiplicity;

        if (ApplicationController.SafeHanded == Enums.Handed.Right)
        {

            SwitchToRightHand();

        }

        string key = GunController.Gun.Key;
        GunIcon.sprite = GunIcons.Single(icon => icon.name == key);

        OpenScreen("Game-Screen");

    }

    private void UpdateAmmo()
    {

        // Shown as "cage/ammo", e.g. "5/20".
        ammo.text = GunController.Gun.CurrentCage.ToString() + "/" + GunController.Gun.Ammo.ToString();

    }

    #region Unity Event
    void Awake()
    {

        _hudController = this;

        Initialize();

    }
    void Update()
    {

        UpdateAmmo();

    }

    void OnDestroy()
    {

        if (_hudController != null)
            _hudController = null;

    }

    #endregion

}

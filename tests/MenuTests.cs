/*
 * Checks the menu scene with Play's scripted commands: the loading window, panel switching by
 * button and Escape, the first level and first interstitial, the level list with stars and locks,
 * saved settings, the info dialog, the store and its purchases, and the Rate, More and Exit
 * buttons. Tests built with new Play(false) wait before their first click; those built with new
 * Play() click at once. Progress, money and the current gun are set or read through
 * ApplicationController between commands.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, from the first load to quitting.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// The panels that can be open; the switching test requires exactly one of them active after
    /// each step.
    /// </summary>
    private static readonly string[] _panels = { "MainPanel", "LevelsPanel", "SettingsPanel", "StorePanel", "PreClosePanel" };

    [Fact]
    public void StartLoadsTheMainMenuBehindTheLoadingWindow()
    {
        Play play = new Play(false).Do("wait 0.1");
        Assert.True(Play.IsActive("LoadWindow"));
        Assert.True(Handheld.activityIndicatorSpinning);

        play.Do("wait 1");
        Assert.False(Play.IsActive("LoadWindow"));
        Assert.False(Handheld.activityIndicatorSpinning);
        Assert.True(Play.IsActive("MainPanel"));
        // The interstitial is ready by the time the main panel shows.
        Assert.True(AdMob_Manager.Instance.IntIsReady);

        play.Do("click Play", "wait 1");
        Assert.True(Play.IsActive("Game-Screen"));
    }

    [Fact]
    public void ButtonsAndEscapeSwitchPanels()
    {
        Play play = new Play();
        foreach ((string command, string panel) in new[] { ("click Store", "StorePanel"), ("click Back", "MainPanel"),
            ("click Settings", "SettingsPanel"), ("click Back", "MainPanel"), ("click Exit", "PreClosePanel"),
            ("click No", "MainPanel"), ("key escape", "PreClosePanel") })
        {
            play.Do(command, "wait 0.5");
            // Where keeps the order of _panels, so the one-element check fails if no panel or more
            // than one is active.
            Assert.Equal(new[] { panel }, _panels.Where(Play.IsActive));
        }
    }

    [Fact]
    public void FirstPlayStartsLevelOneAndShowsTheFirstInterstitial()
    {
        Play play = new Play().Do("click Play", "wait 1");

        Assert.True(Play.IsActive("Game-Screen"));
        Assert.Equal(0, ApplicationController.Level);
        Assert.Single(Regex.Matches(play.Output, "Interstitial shown"));
        // FirstAd reads 999 once the first interstitial has been shown.
        Assert.Equal(999, PlayerPrefs.GetInt("FirstAd"));
    }

    [Fact]
    public void AfterAWonLevelPlayOpensTheLevelListWithStarsAndLocks()
    {
        Play play = new Play().Do("click Play", "wait 1").WinLevel().Do("click Menu", "wait 1", "click Play", "wait 0.5");

        Assert.True(Play.IsActive("LevelsPanel"));
        // Level1 shows the Good star of the won first level; Level2 is open but unfinished and
        // Level3 stays locked.
        Assert.Equal(new[] { "Label", "Good" }, Play.ActiveChildren("Level1"));
        Assert.Equal(new[] { "Label", "Unfinished" }, Play.ActiveChildren("Level2"));
        Assert.True(Play.Find<Toggle>("Level2").interactable);
        Assert.False(Play.Find<Toggle>("Level3").interactable);

        play.Do("click Level3");
        // A click on a locked toggle only logs and leaves the level index at 0.
        Assert.Contains("Level3 is not interactable", play.Output);
        Assert.Equal(0, ApplicationController.Level);

        play.Do("click Level2", "click Play", "wait 1");
        Assert.Equal(1, ApplicationController.Level);
        Assert.Equal(new Vector3(60f, 0f, 0f).ToString(), Play.Position("Player").ToString());
    }

    [Fact]
    public void LevelStateIsOnlyRaised()
    {
        new Play();
        // Setting Finished after Excellent for index 3 must leave Excellent, stored under the key
        // LEVEL_3.
        ApplicationController.SetLevelState(3, Enums.LevelState.Excellent);
        ApplicationController.SetLevelState(3, Enums.LevelState.Finished);
        Assert.Equal(Enums.LevelState.Excellent, ApplicationController.GetLevelState("LEVEL_3"));
    }

    [Fact]
    public void SavedSettingsShowAgainAndSteerLookSpeedAndHudSide()
    {
        Play play = new Play().Do("click Settings", "wait 0.5", "slide Sensitivity 1.5", "slide Handed 0", "click Save",
            "click Back", "wait 0.5", "click Settings", "wait 0.5");
        Assert.Equal(1.5f, Play.Find<Slider>("Sensitivity").value);
        Assert.Equal(0, Play.Find<Dropdown>("Handed").value);

        play.Do("click Back", "wait 0.5", "click Play", "wait 1");
        // Handed set to 0 puts the joystick panel at screen position (200, 150).
        Assert.Equal(new Vector2(200f, 150f).ToString(), Play.Find<Image>("JoystickPanel").rectTransform.screenPosition.ToString());

        play.Do("drag 400 150", "wait 1", "release", "wait 0.5");
        // The drag starts 200 units right of the joystick; the yaw expected is 30 × 1.25 × 1.5 =
        // 56.25 degrees, scaled by the saved sensitivity of 1.5.
        Assert.Equal(30 * 1.25f * 1.5f, Play.Find<Transform>("Player").rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void InfoShowsTheMoneyRulesUntilOk()
    {
        Play play = new Play().Do("click Info");
        Assert.Contains("for each kill by Headshot", Play.Find<Text>("Label").text);

        play.Do("click Button1");
        // Button1 is the dialog's OK; pressing it closes the dialog.
        Assert.False(Play.IsActive("Dialog"));
    }

    [Fact]
    public void StoreShowsAGunsIconPriceAndPreview()
    {
        Play play = new Play().Do("click Store", "wait 0.5", "click BOR");
        Assert.Equal("BOR", Play.Find<Image>("GunIcon").sprite.name);
        Assert.Equal("$3000", Play.Find<Text>("Price").text);
        Assert.Equal(10f, Play.Position("PreviewCamera").x);

        play.Do("click M24");
        // An owned gun shows Already Own in place of a price.
        Assert.Equal("Already Own", Play.Find<Text>("Price").text);
    }

    [Fact]
    public void BuyingNeedsTheCashThenTakesItAndEquipsTheGun()
    {
        Play play = new Play().Do("click Store", "wait 0.5", "click AWP", "click Equip");
        Assert.Equal("Not enough cash!", Play.Find<Text>("Label").text);

        // After the failed equip, 1000 more is enough for AWP, and the balance falls back to 0
        // once it is bought.
        ApplicationController.AddMoney(1000);
        play.Do("click Button1", "click Equip");
        Assert.Equal("Gun unlocked!", Play.Find<Text>("Label").text);

        play.Do("click Button1");
        Assert.Equal(0, ApplicationController.SafeMoney);
        Assert.Equal(Enums.GunState.Acquired, Play.Find<Transform>("AWP model").GetComponent<IGunData>().State);
        Assert.Equal("AWP", ApplicationController.SafeCurrentGun);
        Assert.Equal("$0", Play.Find<Text>("Money").text);
        Assert.Equal("AWP", Play.Find<Image>("GunIcon").sprite.name);

        play.Do("click Back", "wait 0.5", "click Play", "wait 1");
        // The bought AWP, not the M24, is mounted at GunPosition in the next level.
        Assert.Equal("GunPosition", Play.Find<Transform>("AWP").parent.name);
    }

    [Fact]
    public void EquippingAnOwnedGunMakesItCurrent()
    {
        Play play = new Play();
        // AWP is made current first, so equipping M24 is a change of gun.
        ApplicationController.SetCurrentGun("AWP");
        play.Do("click Store", "wait 0.5", "click M24", "click Equip");
        Assert.Equal("Gun equipped!", Play.Find<Text>("Label").text);

        play.Do("click Button1");
        Assert.Equal("M24", ApplicationController.SafeCurrentGun);
    }

    [Fact]
    public void RateAndMoreOpenTheirAddressesAndExitQuits()
    {
        Play play = new Play().Do("click Rate", "click More");
        // Rate and More each log the store address they open.
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=", play.Output);
        Assert.Contains("Open URL https://play.google.com/store/apps/developer?id=", play.Output);

        play.Do("click Exit", "wait 0.5", "click Yes");
        // Yes on the pre-close panel makes the host quit.
        Assert.True(play.Host.Quit);
    }
}

/*
 * Drives the level scene through Play's scripted commands (clicks, drags, timed waits) and reads
 * back named objects, positions and the log output. Most tests start from the menu by clicking
 * Play and waiting a second, then check one part of play: spawn and HUD, view turning, scope zoom,
 * firing and reloading, damage, the enemy alarm, the end screens, pause, radar and the reward
 * rules. The waits follow the gun's animation: Shoot at once, Bolt about a second later and Idle
 * by about 2.3 seconds. That is why fire loops wait 2.2 seconds between presses.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level scene, from the first level, started from the menu as a new player does.
/// </summary>
public class LevelTests
{
    private static Play StartLevel()
    {
        // Clicking Play on the menu and waiting a second brings up the first level, so each test
        // that calls this starts from the same spawn, ammo and health.
        return new Play().Do("click Play", "wait 1");
    }

    private static Camera MainCamera
    {
        get { return Play.Find<Camera>("MainCamera"); }
    }

    [Fact]
    public void LevelStartsAtItsSpawnWithTheEquippedGunAndFullHud()
    {
        StartLevel();
        Assert.Equal("(0.0, 0.0, 0.0)", Play.Position("Player").ToString());
        Assert.Equal("GunPosition", Play.Find<Transform>("M24").parent.name);
        // Enemy2 stands 20 units away at 45 degrees right: 20 × cos 45° ≈ 14.1 on both x and z,
        // the same distance as Enemy1 straight ahead.
        Assert.Equal("(0.0, 0.0, 20.0)", Play.Position("Enemy1").ToString());
        Assert.Equal("(14.1, 0.0, 14.1)", Play.Position("Enemy2").ToString());
        // Ammo reads loaded/reserve: 10 in the cage and 20 in reserve at the start.
        Assert.Equal("10/20", Play.Find<Text>("Ammo").text);
        Assert.Equal("M24", Play.Find<Image>("GunIcon").sprite.name);
        Assert.True(Play.IsActive("Game-Screen"));
    }

    [Fact]
    public void DragTurnsTheViewByTheSensitivityAndHoldsPitchWithin60()
    {
        // A second of right drag pushes the stick knob 100 units right; after release the yaw is
        // 30 degrees, so a second of full drag is worth 30 degrees.
        Play play = StartLevel().Do(Play.Right, "wait 1");
        Assert.Equal("(100.0, 0.0)", Play.Find<Image>("Stick").rectTransform.anchoredPosition.ToString());
        play.Do("release", "wait 0.5");
        Transform player = Play.Find<Transform>("Player");
        Assert.Equal(30f, player.rotation.eulerAngles.y, 2);

        // Three seconds up would be 90 degrees at that rate, but pitch stops at 60 up; Unity
        // reports -60 as eulerAngles.x 300, and yaw stays at 30.
        play.Do(Play.Up, "wait 3", "release", "wait 1");
        Assert.Equal(300f, player.rotation.eulerAngles.x, 2);
        Assert.Equal(30f, player.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void AimShowsTheScopeAndEachZoomStepNarrowsTheViewUpToTheGunsMultiplicity()
    {
        Play play = StartLevel().Do("click Aim", "wait 2");
        Assert.True(Play.IsActive("Scope-Panel"));
        Assert.False(Play.IsActive("Crosshair"));
        // 1 << layer is the mask of that one layer: while aiming the gun camera draws only Hidden,
        // afterwards only Gun.
        Assert.Equal(1 << LayerMask.NameToLayer("Hidden"), Play.Find<Camera>("GunCamera").cullingMask);
        // Aiming takes the main camera from 60 to 54 degrees; the slider's maxValue of 3 is the
        // gun's multiplicity.
        Assert.Equal(54f, MainCamera.fieldOfView, 2);
        Assert.Equal(3f, Play.Find<Slider>("Zoom").maxValue);

        // Each step takes 6 more degrees off: step 2 gives 48, step 3 gives 42, and step 4 is
        // clamped by the slider to 3, so the view stays at 42.
        foreach ((string step, float fieldOfView) in new[] { ("2", 48f), ("3", 42f), ("4", 42f) })
        {
            play.Do("slide Zoom " + step, "wait 2");
            Assert.Equal(fieldOfView, MainCamera.fieldOfView, 2);
        }

        // A second click on Aim leaves the scope within 0.1 seconds: 60 degrees, crosshair and gun
        // layer are back.
        play.Do("click Aim", "wait 0.1");
        Assert.Equal(60f, MainCamera.fieldOfView);
        Assert.False(Play.IsActive("Scope-Panel"));
        Assert.True(Play.IsActive("Crosshair"));
        Assert.Equal(1 << LayerMask.NameToLayer("Gun"), Play.Find<Camera>("GunCamera").cullingMask);
    }

    [Fact]
    public void FireShootsBoltsAndReloadsAFullCageFromTheReserve()
    {
        Play play = StartLevel().Do(Play.Up, "wait 1", "release", "click Fire", "wait 0.1");
        Animator gun = Play.Find<Animator>("M24");
        Assert.Equal("Shoot", gun.currentState);
        Assert.Equal("9/20", Play.Find<Text>("Ammo").text);
        play.Do("wait 1");
        Assert.Equal("Bolt", gun.currentState);
        play.Do("wait 1.2");
        Assert.Equal("Idle", gun.currentState);

        // Shots 2 to 9 take the cage from 9 to 1 without touching the reserve.
        for (int shot = 2; shot <= 9; shot++)
        {
            play.Do("click Fire", "wait 2.2");
        }
        Assert.Equal("1/20", Play.Find<Text>("Ammo").text);
        play.Do("click Fire", "wait 0.1");
        Assert.Equal("Shoot", gun.currentState);
        Assert.Equal("0/20", Play.Find<Text>("Ammo").text);
        // With the cage empty, a press reloads instead of firing: 10 move from the 20 in reserve,
        // giving 10/10.
        play.Do("wait 2.1", "click Fire", "wait 0.1");
        Assert.Equal("10/10", Play.Find<Text>("Ammo").text);

        // With 5 loaded and 10 in reserve, presses 1–5 empty the cage, press 6 reloads to 10/0,
        // presses 7–10 leave 6/0 and the press after the loop gives 5/0.
        Play.Find<M24Gun>("M24").ammo = 5;
        play.Do("wait 2.1");
        for (int shot = 1; shot <= 10; shot++)
        {
            play.Do("click Fire", "wait 2.2");
        }
        play.Do("click Fire", "wait 0.1");
        Assert.Equal("5/0", Play.Find<Text>("Ammo").text);
    }

    [Fact]
    public void BodyHitsTakeHalfThePowerAndKillWithTheDeathClip()
    {
        // Each body hit takes 50 health, half the power, so the second hit, after 2.1 seconds for
        // the bolt, leaves 0.
        Play play = StartLevel().Do("click Fire", "wait 0.1");
        Enemy enemy = Play.Find<Enemy>("Enemy1");
        Assert.Equal(50, enemy.health);

        play.Do("wait 2.1", "click Fire", "wait 0.1");
        Assert.Equal(0, enemy.health);
        Assert.Equal("Die forward", enemy.anim.playing);
        // A killed enemy is left with its Enemy behaviour disabled and the death clip playing.
        Assert.False(enemy.enabled);
    }

    [Fact]
    public void HeadshotFliesTheBulletCameraToTheHeadInSlowMotionAndKills()
    {
        // 1.5 seconds of right drag at 30 degrees per second turns 45 degrees to face Enemy2; a
        // tenth of a second up adds about 3 degrees of pitch before the shot.
        Play play = StartLevel().Do(Play.Right, "wait 1.5", "release", Play.Up, "wait 0.1", "release", "click Fire", "wait 0.5");
        Camera bulletCamera = Play.Find<Camera>("PresentCamera");
        Assert.True(bulletCamera.enabled);
        Assert.False(MainCamera.enabled);
        Assert.Equal(0.01f, Time.timeScale);

        // At timeScale 0.01 the flight is slowed; eight more seconds give it time to end, with
        // Enemy2 dead and the main camera back.
        play.Do("wait 8");
        Assert.Equal(0, Play.Find<Enemy>("Enemy2").health);
        Assert.True(MainCamera.enabled);
        Assert.False(bulletCamera.enabled);
        Assert.False(Play.IsActive("Bullet"));
    }

    [Fact]
    public void FirstShotAlarmsEveryEnemyToRunFireAndReload()
    {
        Play play = StartLevel().Do(Play.Up, "wait 1", "release", "click Fire");
        HashSet<string> clips = new HashSet<string>();
        // 40 × 30 frames of FrameStep cover 40 seconds; sampling both enemies every frame catches
        // short clips such as a reload.
        for (int frame = 0; frame < 40 * 30; frame++)
        {
            play.Host.Wait(PlayerLoop.FrameStep);
            clips.Add(Play.Find<Enemy>("Enemy1").anim.playing);
            clips.Add(Play.Find<Enemy>("Enemy2").anim.playing);
        }

        Assert.True(GameController.IsAlarm);
        // xUnit's Subset takes the superset first, so all three clips must have been seen at some
        // frame; others may have played too.
        Assert.Subset(clips, new HashSet<string> { "Run (gun down)", "Standing firing 1", "Reload_rifle" });
        Assert.True(Play.Find<Image>("Health").fillAmount < 1f);
    }

    [Fact]
    public void PlayerDiesWhenTheHealthBarRunsOut()
    {
        Play play = StartLevel().Do(Play.Up, "wait 1", "release", "click Fire");
        // Waits a second at a time, up to 300 seconds, and stops as soon as the lose screen
        // appears.
        for (int second = 0; second < 300 && !Play.IsActive("Lose-Screen"); second++)
        {
            play.Do("wait 1");
        }

        Assert.True(Play.IsActive("Lose-Screen"));
        Assert.Equal(0f, HUDController.Health);
    }

    [Fact]
    public void SpendingAllAmmoEndsOnTheOutOfAmmoScreen()
    {
        Play play = StartLevel().Do(Play.Up, "wait 1", "release");
        // Thirty-two presses in all: 30 shots of the 10 loaded and 20 reserve, plus the 11th and
        // 22nd presses, which reload an empty cage.
        for (int press = 1; press < 32; press++)
        {
            play.Do("click Fire", "wait 2.2");
        }
        play.Do("click Fire", "wait 0.1");
        Assert.Equal("0/0", Play.Find<Text>("Ammo").text);

        play.Do("wait 1");
        Assert.True(Play.IsActive("OutOfAmmo-Screen"));
        // Once the out-of-ammo screen shows, Enemy1 is in a gun-down clip, walking or idling.
        Assert.Contains(Play.Find<Enemy>("Enemy1").anim.playing, new[] { "Walk (gun down)", "Idle 2 (gun down)" });
    }

    [Fact]
    public void WinningPaysTheRewardShowsStarsAndSavesProgress()
    {
        StartLevel().WinLevel();
        Assert.True(Play.IsActive("Win-Screen"));
        Assert.Equal("$450", Play.Find<Text>("Reward").text);
        Assert.Equal(new[] { "Good" }, Play.ActiveChildren("Stars"));
        // Level indices start at 0, so last level 0 and the key LEVEL_0 both mean the first level.
        Assert.Equal(0, ApplicationController.SafeLastLevel);
        Assert.Equal(Enums.LevelState.Good, ApplicationController.GetLevelState("LEVEL_0"));
        Assert.Equal(450, ApplicationController.SafeMoney);
    }

    [Fact]
    public void WinningTheTwentyFifthLevelCompletesTheGame()
    {
        Play play = new Play(false);
        // Toggles are numbered from 1, and after level 0 is won the menu opens Level2, so LevelN
        // opens once the last level reaches N − 2: 23 opens Level25.
        ApplicationController.SetLastLevel(23);
        play.Do("wait 2", "click Play", "wait 0.5", "click Level25", "click Play", "wait 1").WinLevel();
        Assert.True(Play.IsActive("GameComplete-Screen"));
        Assert.False(Play.IsActive("Win-Screen"));
    }

    [Fact]
    public void ResultButtonsGoToTheNextLevelRestartAndTheMenu()
    {
        Play play = StartLevel().WinLevel().Do("click Next", "wait 1");
        Assert.Equal(1, ApplicationController.Level);
        // Next moves to level index 1, whose spawn is at x = 60.
        Assert.Equal("(60.0, 0.0, 0.0)", Play.Position("Player").ToString());

        for (int restart = 2; restart <= 5; restart++)
        {
            play.WinLevel().Do("click Restart", "wait 1");
            Assert.Equal("(60.0, 0.0, 0.0)", Play.Position("Player").ToString());
            // Output grows over the run, so the count over all of it must be 0 through the fourth
            // restart and exactly 1 after the fifth.
            Assert.Equal(restart == 5 ? 1 : 0, Regex.Matches(play.Output, "No interstitial ready").Count);
        }

        play.WinLevel().Do("click Menu", "wait 1");
        Assert.True(Play.IsActive("MainPanel"));
    }

    [Fact]
    public void PauseStopsTheGameTimeUntilPressedAgain()
    {
        // Pausing sets timeScale to 0, so Enemy2 stays put over three seconds; a second after
        // unpausing it has moved.
        Play play = StartLevel().Do("wait 7", "click Pause", "wait 0.1");
        Vector3 paused = Play.Position("Enemy2");
        play.Do("wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(paused, Play.Position("Enemy2"));

        play.Do("click Pause", "wait 1");
        Assert.NotEqual(paused, Play.Position("Enemy2"));
    }

    [Fact]
    public void RadarPlacesAndTurnsABlipPerEnemyAndColoursItsState()
    {
        Play play = StartLevel();
        Image ahead = Play.Find<Image>("Blip1");
        Image aside = Play.Find<Image>("Blip2");
        // Blips sit on a radar of radius 50 turned with the view: Enemy1 ahead at (0, 50), Enemy2
        // at 45 degrees right at 50 × sin 45° ≈ 35.4 on each axis.
        Assert.Equal(Color.blue, ahead.color);
        Assert.Equal("(0.0, 50.0)", ahead.rectTransform.anchoredPosition.ToString());
        Assert.Equal("(35.4, 35.4)", aside.rectTransform.anchoredPosition.ToString());

        // Turning 45 degrees right turns every blip 45 degrees the other way: Enemy1 goes to the
        // upper left and Enemy2 comes straight ahead.
        play.Do(Play.Right, "wait 1.5", "release", "wait 0.1");
        Assert.Equal("(-35.4, 35.4)", ahead.rectTransform.anchoredPosition.ToString());
        Assert.Equal("(0.0, 50.0)", aside.rectTransform.anchoredPosition.ToString());

        // Blue is the untouched state; eight seconds after the shot that kills Enemy2, its blip is
        // gray and Enemy1's is red.
        play.Do(Play.Up, "wait 0.1", "release", "click Fire", "wait 8");
        Assert.Equal(Color.red, ahead.color);
        Assert.Equal(Color.gray, aside.color);
    }

    /// <summary>
    /// Full health and two headshots pay 500 and Excellent; one headshot fewer pays 50 less, and
    /// health of 0.55 or 0.4 pays 100 less than full with the same headshots and drops the stars
    /// one step.
    /// </summary>
    [Theory]
    [InlineData(1f, 2, 500, Enums.LevelState.Excellent)]
    [InlineData(0.55f, 2, 400, Enums.LevelState.Good)]
    [InlineData(1f, 1, 450, Enums.LevelState.Good)]
    [InlineData(0.4f, 1, 350, Enums.LevelState.Finished)]
    public void RewardAndStarsFollowHealthAndHeadshots(float health, int headshots, int money, Enums.LevelState stars)
    {
        StartLevel();
        Play.Find<Image>("Health").fillAmount = health;
        Enemy[] enemies = { Play.Find<Enemy>("Enemy1"), Play.Find<Enemy>("Enemy2") };
        for (int i = 0; i < enemies.Length; i++)
        {
            // Enemies below the headshot count are credited as headshots, the rest as plain kills,
            // keyed by instance ID.
            RewardController.AddMoneyForKill(enemies[i].GetInstanceID(), i < headshots ? Consts.Headshot : Consts.Kill);
        }

        RewardController.CalculateReward(out int reward, out Enums.LevelState levelState);
        Assert.Equal(money, reward);
        Assert.Equal(stars, levelState);
    }
}

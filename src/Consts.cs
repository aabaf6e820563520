/*
 * Holds game-wide constants: reward amounts, level count and level key prefix, store page links,
 * player-facing help text, gun prices, names and starting ownership states, the key strings for
 * saved settings and progress, and their default values.
 */
using UnityEngine;
using UnityEngine.UI;


public class Consts
{
    /// <summary>
    /// Reward amounts in money: 200 per level, 50 per kill, 100 per headshot kill, and a 100 bonus
    /// tied to the Health threshold of 60.
    /// </summary>
    public const int CompletingLevel = 200;
    public const int Kill = 50;
    public const int Headshot = 100;
    public const int WithSomePlusHealth = 100;
    public const int Health = 60;
    /// <summary>
    /// Equals the 25 members of Enums.Spawn.
    /// </summary>
    public const int levelCount = 25;

    public const string Location = "Office_0";
    /// <summary>
    /// LevelItem appends the zero-based level id, so level label 1 uses the key LEVEL_0.
    /// </summary>
    public const string levelSufix = "LEVEL_";

    public const string rateUrl = "https://play.google.com/store/apps/details?id=com.example.sniper";
    public const string moreUrl = "https://play.google.com/store/apps/developer?id=Example+Studio";

    /// <summary>
    /// Rich-text copy of the reward values above. The numbers are written into the text, so
    /// changing a constant does not change this text.
    /// </summary>
    public const string MoneyInfo = "Earn <color=#00C000FF>200$</color> for completing each level" +
                                    "\nEarn <color=#00C000FF>50$</color> for each kill" +
                                    "\nEarn <color=#00C000FF>100$</color> for each kill by Headshot" +
                                    "\nEarn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health";

    public const string StarInfo = "To earn all the stars you must kill all the headshot and to have 60% plus health";


    //Guns

    public const int m24Price = 0;
    /// <summary>
    /// Gun prices rise from 1000 to 10000. The first gun costs nothing and starts as Acquired.
    /// </summary>
    public const int awpPrice = 1000;
    public const int borPrice = 3000;
    public const int barrettPrice = 6000;
    public const int cheytacPrice = 10000;

    /// <summary>
    /// Gun names used as values, such as the default current gun below.
    /// </summary>
    public const string m24Key = "M24";
    public const string awpKey = "AWP";
    public const string borKey = "BOR";
    public const string barrettKey = "BARRETT";
    public const string cheytacKey = "CHEYTAC";

    /// <summary>
    /// Starting ownership: only the M24 is Acquired, and every other gun starts as Acquire.
    /// </summary>
    public const Enums.GunState m24State = Enums.GunState.Acquired;
    public const Enums.GunState awpState = Enums.GunState.Acquire;
    public const Enums.GunState borState = Enums.GunState.Acquire;
    public const Enums.GunState barrettState = Enums.GunState.Acquire;
    public const Enums.GunState cheytacState = Enums.GunState.Acquire;

    /// <summary>
    /// Key strings for each gun's saved state, for the selected gun, and below for money, last
    /// level, sensitivity and handedness.
    /// </summary>
    public const string stateM24Key = "STATE_M24";
    public const string stateAwpKey = "STATE_AWP";
    public const string stateBorKey = "STATE_BOR";
    public const string stateBarrettKey = "STATE_BARRETT";
    public const string stateCheytacKey = "STATE_CHEYTAC";
    public const string currentGunKey = "CURRENT_GUN";


    public const string moneyKey = "MONEY";
    public const string lastlevelKey = "LAST_LEVEL";
    public const string sensitivityKey = "SENSITIVITY";
    public const string handedKey = "HANDED";

    //Default values
    public const string gun = m24Key;
    public const int money = 0;
    /// <summary>
    /// The default last level is -1, one below the first zero-based level id.
    /// </summary>
    public const int lastLevel = -1;
    public const float sensitivity = 0.8f;
    public const Enums.Handed handed = Enums.Handed.Right;
    public const Enums.LevelState levelState = Enums.LevelState.Unfinished;



}

using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// "Heart" of gameplay, manages and decides how to react in the game.
/// Headshot, enemy death, level completed, level failed..
/// </summary>
public class GameController : MonoBehaviour
{

    /// <summary>
    /// Keyed by IGun.Key; these keys must match the strings saved by SafeCurrentGun.
    /// </summary>
    private static Dictionary<string, IGun> _storeGuns; //Storage for uninstantiated guns
    /// <summary>
    /// Enemies are pooled and never destroyed: a dead one is disabled and stays in this list.
    /// </summary>
    private static List<Enemy> _storeEnemys; //Storage for uninstantiated players enemy
    private static GameController _gameController;

    /// <summary>
    /// Headshot pefab canvas
    /// </summary>
    public HeadshotHandler Bullet;

    /// <summary>
    /// Guns we have on this game (All)
    /// </summary>
    public GameObject[] guns;

    /// <summary>
    /// For raycast detection on gun to enemys.
    /// </summary>
    public LayerMask layerToRay;

    /// <summary>
    /// Player spawn points on this game (One for each level)
    /// </summary>
	public Transform[] playerSpawnPoints;

    /// <summary>
    /// Enemys we have on this game (All)
	/// </summary>
	public Enemy[] enemys;

    /// <summary>
    /// Use spawn points to find empty spawns and control reserve when enemy is death
    /// </summary>
    public List<SpawnPoint> enemySpawnPoints;

    private IGun _gun;
    private Enemy _enemy;
    private SpawnPoint[] _levelSpawns;

    private Ray _ray;
    private RaycastHit _hit;
    private BulletHiter _bulletHiter;
    private bool _isHit;

    private bool _alarm;
    private bool _pause;
    private bool _outOfAmmo;

    /// <summary>
    /// Counts pooled enemies that are active in the hierarchy, including ones that are disabled but
    /// still visible.
    /// </summary>
    public static int EnemyCount
    {
        get
        {
            int value = 0;

            foreach (Enemy enemy in _storeEnemys)
            {
                if (enemy.gameObject.activeInHierarchy)
                    value++;
            }

            return value;
        }
    }

    /// <summary>
    /// Gets if alarm is on [true or false]
    /// </summary>
    /// <value><c>true</c> if is alarm; otherwise, <c>false</c>.</value>
    public static bool IsAlarm { get { return _gameController._alarm; } }

    /// <summary>
    /// Gets if gameObject GameController is null.
    /// </summary>
    /// <value><c>true</c> if is null; otherwise, <c>false</c>.</value>
    public static bool IsNull { get { return _gameController == null; } }

    public static Enemy[] Enemys { get { return _gameController.enemys; } }

    /// <summary>
    /// Gets the layer to ray from this <see cref="GameController"/>.
    /// </summary>
    /// <value>The layer to ray.</value>
    public static LayerMask LayerToRay { get { return _gameController.layerToRay; } }

    /// <summary>
    /// Initialize gameObject and set on player spawn and gun.
    /// Initialize enemy's and set on respectives spawns.
    /// </summary>
    public static void Initialize()
    {
        Joystick.Reset();

        // Throws KeyNotFoundException if the saved gun key has no matching gun in the guns array.
        GunController.Initialize(_storeGuns[ApplicationController.SafeCurrentGun]);

        // Level is the index into playerSpawnPoints, so there must be one spawn per level, e.g. 25
        // for levels 0..24.
        Vector3 playerSpawnPosition = _gameController.playerSpawnPoints[ApplicationController.Level].localPosition;
        Quaternion playerSpawnRotation = _gameController.playerSpawnPoints[ApplicationController.Level].localRotation;
        MoveController.InitializeTransform(playerSpawnPosition, playerSpawnRotation);

        // A spawn point belongs to the level whose number equals its spawn enum value.
        _gameController._levelSpawns 
            = _gameController.enemySpawnPoints.Where(spawn => ApplicationController.Level == (int)spawn.spawn).ToArray();

        // The i-th pooled enemy goes to the i-th spawn of the level, so the pool needs at least as
        // many enemies as any level has spawns. Extra pooled enemies stay as they were.
        for (int i = 0; i < _gameController._levelSpawns.Length; i++)
        {

            _storeEnemys[i].transform.localPosition = _gameController._levelSpawns[i].transform.localPosition;
            _storeEnemys[i].wayPoints = _gameController._levelSpawns[i].wayPoints;

            _storeEnemys[i].enabled = true;
            _storeEnemys[i].gameObject.SetActive(true);

        }
           
    }

    /// <summary>
    /// Detected raycast on enemy by gun.
    /// </summary>
    public static void DetectedTarget()
    {

		// The first shot raises the alarm for every enemy only once per controller.
		if(!_gameController._alarm)
		{
			
			_gameController._alarm = true;

			Alarm();
			
		}

        // Casts from the screen center, which is where the crosshair sits; the ray length equals
        // the gun range.
        _gameController._ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		_gameController._isHit = Physics.Raycast(_gameController._ray, out _gameController._hit, GunController.Gun.Length, LayerToRay);

        if (_gameController._isHit && _gameController._hit.collider != null)
        {
            
			_gameController._bulletHiter = _gameController._hit.collider.GetComponent<BulletHiter>();

			// A head hit shows the headshot effect instead of doing damage here; other hit types
			// take Power damage.
			if(_gameController._bulletHiter != null)
				if(_gameController._bulletHiter.GetType() == typeof(HeadHiter))
				{

                    _gameController.Bullet.gameObject.SetActive(true);
                    _gameController.Bullet.ShowHeadshot(_gameController._bulletHiter);

                }
				else
					_gameController._bulletHiter.SetDamage(GunController.Gun.Power);
			
        }

    }

    /// <summary>
    /// When enemy die.
    /// </summary>
    /// <param name="instanceId">Instance identifier.</param>
    public static void EnemyDie(int instanceId)
    {

		//Search enemy object death!
		_gameController._enemy 
            = _storeEnemys.Single(enemy => enemy.GetInstanceID() == instanceId);
		
		//Stop action
		_gameController._enemy.enabled = false;
		
		//Stay only active enemies object
		_gameController.enemys 
            = _storeEnemys.Where(enemy => enemy.enabled).ToArray();

		if(_gameController.enemys.Length == 0)
		{

            // Saves progress only forward, e.g. with LastLevel 5, winning level 3 keeps 5.
            if (ApplicationController.SafeLastLevel <= ApplicationController.Level)
            {

                ApplicationController.SetLastLevel(ApplicationController.Level);

            }

			//Level completed!!!
			Enums.LevelState levelState = Enums.LevelState.Unfinished;

            int reward = 0;
            RewardController.CalculateReward(out reward, out levelState);

            ApplicationController.SetLevelState(ApplicationController.Level, levelState);
            ApplicationController.AddMoney(reward);

            HUDController.Reward = "$" + reward.ToString();
			
			// 24 is treated as the last level and shows the game complete screen instead of the
			// win screen.
			if(ApplicationController.Level != 24)
			{
				
				HUDController.ShowLevelState(levelState, false);
				
				//Show Level Complete Dialog
				SwitchScreenWithDelay( 1, "Win-Screen");
				
			}
			else
			{

				HUDController.ShowLevelState(levelState, true);

				//Show Level Complete Dialog
				SwitchScreenWithDelay( 1, "GameComplete-Screen");
				
			}
			
		}

		// Cleared after each death, so the Enemys getter returns null outside this method.
		_gameController.enemys = null;

    }

    /// <summary>
    /// On player death.
    /// </summary>
    public static void PlayerDie()
    {

        Alarm();

        //Level failed!!!
        SwitchScreenWithDelay( 1, "Lose-Screen");
        
    }

    /// <summary>
    /// Pause this game.
    /// </summary>
    public static void Pause()
    {

        // Toggles the pause; Update turns it into Time.timeScale each frame.
        _gameController._pause = !_gameController._pause;
        
    }
    
    /// <summary>
    /// On player alarm.
    /// </summary>
    private static void Alarm()
    {

        foreach (Enemy enemy in _storeEnemys)
        {

            enemy.Alarm();

        }

    }

    public static void SwitchScreenWithDelay(float delay, string screen)
    {
        _gameController.ShowResult(delay, screen);
    }

    /// <summary>
    /// When player out of ammo
    /// </summary>
    private void OutOfAmmo()
    {

        _outOfAmmo = true;

        Alarm();

        //Level failed!!!
        SwitchScreenWithDelay(1, "OutOfAmmo-Screen");

    }

    #region GM Actions

    /// <summary>
    /// Wait for a sec and show screen with given name
    /// </summary>
    private IEnumerator ShowScreen(float delay, string screen)
    {
        yield return new WaitForSeconds(delay);
        HUDController.SwitchScreen(screen);
        Joystick.Reset();
    }

    /// <summary>
    /// Pause/Play game
    /// </summary>
	public void GamePause()
    {

        Pause();

    }

    /// <summary>
	/// Loads main menu scene.
	/// </summary>
	public void MenuLoad()
    {

		ApplicationController.RestartCounter = 0;
        ApplicationController.SwitchScene("MainMenu");

    }

    /// <summary>
    /// Redirecting to developer page on market
    /// </summary>
	public void More()
	{

		ApplicationController.More ();

	}

    /// <summary>
    /// Restart current level and shows ads if we have chance
    /// </summary>
    public void Reload()
    {

        // Every fifth reload shows an interstitial and resets the counter; menu and next level
        // reset it too.
        ApplicationController.RestartCounter++;

        // Interstitial -> Every five time on game reload
        if (ApplicationController.RestartCounter == 5)
        {
            ApplicationController.RestartCounter = 0;
            ShowInterstitial();
        }
            
        // Reloads the same scene; the static Level is unchanged so the level repeats.
        ApplicationController.ReloadLevel();

    }

	/// <summary>
	/// Loads the next level.
	/// </summary>
	public void NextLevel()
	{

        ApplicationController.RestartCounter = 0;
		// Only moves the level index; the scene change has to come from somewhere else.
		ApplicationController.Level++;

	}

    /// <summary>
    /// Shows the interstitial if we have chance.
    /// </summary>
    public void ShowInterstitial()
    {

        AdMob_Manager.Instance.ShowInterstitial();

    }

    /// <summary>
    /// Shows the result windows.
    /// </summary>
    public void ShowResult(float delay, string screen)
    {
        StartCoroutine(ShowScreen(delay, screen));
    }

    #endregion

    #region Unity Event

    // Use this for initialization
    private void Awake()
    {

        _gameController = this;

        // Duplicate gun keys would make Add throw here.
        _storeGuns = new Dictionary<string, IGun>(guns.Length);

        for (int i = 0; i < guns.Length; i++)
        {
            _gun = guns[i].GetComponent<IGun>();
            _storeGuns.Add(_gun.Key, _gun);
        }

        guns = null;
        _gun = null;

        _storeEnemys = new List<Enemy>(enemys.Length);

        for (int i = 0; i < enemys.Length; i++)
        {
            _storeEnemys.Add(enemys[i]);
        }

        enemys = null;

        // Needs GunController's Awake to have run already, since GunController.Initialize uses its
        // instance.
        Initialize();

    }

    // Update is called once per frame
    void Update()
    {

		if(_pause)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
        

        // Runs once, on the first frame out of ammo.
        if(!_outOfAmmo && GunController.Gun.CurrentCage <= 0 && GunController.Gun.Ammo <= 0)
            OutOfAmmo();

    }

	void OnDestroy()
	{

		Time.timeScale = 1;

		if(_gameController != null)
			_gameController = null;
		
	}

	void Start()
	{

	}

    #endregion

}

using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// This script handle all scene we have, dynamically load or unload scenes
/// and resources as " Resources.UnloadUnusedAssets() ".
/// </summary>
public class ApplicationController : MonoBehaviour
{
	//Animator parameter name
	private const string _openTransitionName = "Open";
	private const string _closedStateName = "Closed";

	//Private variables
	private enum SceneState:int { Reset = 0, Preload, Load, Unload, Postload, Ready, Run, Count };

	/// <summary>
	/// Static so the chosen level survives scene reloads; it is never written to PlayerPrefs, so it
	/// returns to 0 on app restart.
	/// </summary>
	private static int _level;
	private string _currentSceneName, _nextSceneName;

	//Async operations variable
	private AsyncOperation _resourceUnloadTask;
	private AsyncOperation _sceneLoadTask;

	/// <summary>
	/// Starts at Reset (set in Awake), which opens the loading screen and loads _nextSceneName, so
	/// the first frame already begins loading MainMenu.
	/// </summary>
	private SceneState _sceneState;

	private delegate void UpdateDelegate ();
	/// <summary>
	/// Indexed by (int)SceneState; Update calls exactly one entry per frame, so each state method
	/// runs once a frame until it changes _sceneState.
	/// </summary>
	private UpdateDelegate [] _updateDelegates;
	
	/// <summary>
	/// This camera shows OnGUI features, like loading screen.
	/// </summary>
	public Camera UICamera;

	/// <summary>
	/// A loading window view animator controller.
	/// </summary>
	public Animator loadWindow;

	//Animator open parameter index
	private int _openParameterId;

	private static ApplicationController _applicationController = null;
	/// <summary>
	/// Gets the UI camera from this <see cref="ApplicationController"/>.
	/// </summary>
	/// <value>The UI camera.</value>
	public static Camera GetUICamera { get{return _applicationController.UICamera;} }

	#region PlayerPrefs (Variables)

	/// <summary>
	/// Gets the gun from PlayerPrefs.
	/// </summary>
	/// <value>The current gun.</value>
	public static string SafeCurrentGun
	{

		// Falls back to "M24" when nothing is saved, so GameController must register a gun with
		// that key or its dictionary lookup throws.
		get { return PlayerPrefs.GetString(Consts.currentGunKey, Consts.gun); } 
		
		private set { 
			
			print("CurrentGun " + value);
			PlayerPrefs.SetString(Consts.currentGunKey, value); 
		
		} 
	
	}

	/// <summary>
	/// Gets the sensitivity from PlayerPrefs .
	/// </summary>
	/// <value>The sensitivity.</value>
	public static float SafeSensitivity
	{
		
		get { return PlayerPrefs.GetFloat(Consts.sensitivityKey, Consts.sensitivity); } 
		
		private set
		{ 
			
			print("Sensitivity " + value);
			PlayerPrefs.SetFloat(Consts.sensitivityKey, value);
		
		} 
		
	}

	/// <summary>
	/// Gets the money from PlayerPrefs.
	/// </summary>
	/// <value>The money.</value>
	public static int SafeMoney
	{
		
		get { return PlayerPrefs.GetInt(Consts.moneyKey, Consts.money); } 
		
		private set {
			
			print("Money " + value);
			PlayerPrefs.SetInt(Consts.moneyKey, value); 
		
		} 
		
	}
		
	/// <summary>
	/// Gets the handedness from PlayerPrefs.
	/// </summary>
	/// <value>The handedness.</value>
	public static Enums.Handed SafeHanded
	{
		
		get { return (Enums.Handed)PlayerPrefs.GetInt(Consts.handedKey, (int)Consts.handed); } 
		
		private set { 
			
			print("Handed " + value);
			PlayerPrefs.SetInt(Consts.handedKey, (int)value); 
		
		} 
		
	}

	/// <summary>
	/// Gets the last level from PlayerPrefs.
	/// </summary>
	/// <value>The last level.</value>
	public static int SafeLastLevel
	{
		
		// -1 means no level finished yet, so level 0 still passes the "SafeLastLevel <= Level"
		// check on its first win.
		get { return PlayerPrefs.GetInt(Consts.lastlevelKey, Consts.lastLevel); }
		
		private set {

			print("LastLevel " + value);
			PlayerPrefs.SetInt(Consts.lastlevelKey, value);
		
		}
		
	}

	#endregion

	/// <summary>
	/// Gets or sets the restart counter.
	/// For interstitial show in progress (show after get 5 each).
	/// </summary>
	/// <value>The restart counter.</value>
	public static int RestartCounter{ get; set; }
	/// <summary>
	/// Gets or sets the current level.
	/// </summary>
	/// <value>The level.</value>
	public static int Level
	{
		
		get { return _level; }
		
		set { _level= value; }
		
	}

	/// <summary>
	/// Switchs the scene.
	/// </summary>
	/// <param name="nextSceneName">Next scene name.</param>
	public static void SwitchScene(string nextSceneName)
	{
		
		// Asking for the scene that is already current does nothing; use ReloadLevel to load the
		// same scene again.
		if(_applicationController != null && _applicationController._currentSceneName != nextSceneName)
		{

			_applicationController._nextSceneName = nextSceneName;

		}

	}

	/// <summary>
	/// Reloads the level.
	/// </summary>
	public static void ReloadLevel()
	{
		
		// Clearing the current name makes SceneRun see a mismatch with _nextSceneName, so the same
		// scene goes through the whole load cycle again.
		_applicationController._currentSceneName = null;
		
	}

	/// <summary>
	/// Quit this application
	/// </summary>
	public static void Quit()
	{
		
		Application.Quit ();
		
	}

	/// <summary>
	/// Rate this application.
	/// </summary>
	public static void Rate()
	{
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.OfficeSniper");
		
	}

	/// <summary>
	/// Show more games from the developer.
	/// </summary>
	public static void More()
	{
		
		Application.OpenURL (Consts.moreUrl);
		
	}

	/// <summary>
	/// Sets the settings.
	/// </summary>
	/// <param name="sensitivity">Sensitivity.</param>
	/// <param name="handed">Handed.</param>
	public static void SetSettings (float sensitivity, Enums.Handed handed)
	{

		SafeSensitivity = sensitivity;
		SafeHanded = handed;

	}

	/// <summary>
	/// Sets the last level.
	/// </summary>
	/// <param name="lastLevel">Last level.</param>
	public static void SetLastLevel (int lastLevel)
	{

		SafeLastLevel = lastLevel;

	}

	/// <summary>
	/// Sets the state of the level.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="levelState">Level state.</param>
	public static void SetLevelState(int level, Enums.LevelState levelState)
	{

		// Level states are stored under "LEVEL_<n>", e.g. "LEVEL_3", and default to 0 when unset.
		int levelState_ = PlayerPrefs.GetInt(Consts.levelSufix + level.ToString (), 0);
		
		// Only upgrades are written: a worse result on replay never overwrites a better stored
		// state.
		if(levelState_ < (int)levelState)
		{
			print("LevelState " + levelState);
			PlayerPrefs.SetInt(Consts.levelSufix + level.ToString (), (int)levelState);
			
		}

	}

	/// <summary>
	/// Gets the state of the level.
	/// </summary>
	/// <returns>The level state.</returns>
	/// <param name="levelKey">Level key.</param>
	public static Enums.LevelState GetLevelState(string levelKey)
	{

		return (Enums.LevelState)PlayerPrefs.GetInt (levelKey, (int)Consts.levelState);

	}

	/// <summary>
	/// Sets the current gun.
	/// </summary>
	/// <param name="currentGun">Current gun.</param>
	public static void SetCurrentGun(string currentGun)
	{

		SafeCurrentGun = currentGun;
		
	}

	/// <summary>
	/// Adds a money.
	/// </summary>
	/// <param name="money">Money.</param>
	public static void AddMoney(int money)
	{

		SafeMoney += money;
		
	}

	/// <summary>
	/// Buy the specified gun.
	/// </summary>
	/// <param name="gun">Gun.</param>
	public static void BuyGun(IGunData gun)
	{

		// Money is taken before the state changes, and nothing here checks the balance; callers
		// check SafeMoney against Price first, so the balance can't go negative.
		SubMoney (gun.Price);
		gun.ChangeState (Enums.GunState.Acquired);
		SafeCurrentGun = gun.Key;
		// Refreshes the store labels, so a GunStoreController must exist in the scene when this is
		// called.
		GunStoreController.InventoryUpdate();
		
	}
	
	private static void SubMoney(int money)
	{

		SafeMoney -= money;
		
	}

	IEnumerator OpenLoadScreen()
	{
		//Enable object
		loadWindow.gameObject.SetActive(true);

		//Animate obejct from closed to open state
		loadWindow.SetBool(_openParameterId, true);
		
		bool openStateReached = false;
		bool wantToOpen = true;

		//Wait until we hit the open state and then finish
		while ( !openStateReached && wantToOpen )
		{
			// The state name is only checked outside a transition, so a blend that is only halfway
			// into "Open" does not count as reached.
			if (!loadWindow.IsInTransition(0))
				openStateReached = loadWindow.GetCurrentAnimatorStateInfo(0).IsName(_openTransitionName);
			
			wantToOpen = loadWindow.GetBool(_openParameterId);
			
			yield return new WaitForEndOfFrame();
		}

		//If we still want to open
		//Start load the new scene
		if (wantToOpen)
			_sceneState = SceneState.Preload;
	}

	IEnumerator CloseLoadScreen()
	{
		//Animate obejct from open to closed state
		loadWindow.SetBool(_openParameterId, false);
		
		bool closedStateReached = false;
		bool wantToClose = true;

		//Wait until we hit the close state and then finish
		while ( !closedStateReached && wantToClose )
		{
			if (!loadWindow.IsInTransition(0))
				closedStateReached = loadWindow.GetCurrentAnimatorStateInfo(0).IsName(_closedStateName);
			
			// If something sets the open flag again while closing, the loop stops and the window
			// is left alone instead of being hidden.
			wantToClose = !loadWindow.GetBool(_openParameterId);
			
			yield return new WaitForEndOfFrame();
		}

		//If we still want to close
		//Close the window
		if (wantToClose)
		{

			loadWindow.gameObject.SetActive(false);
			// Unloading assets comes after the screen is closed and the new scene is loaded, so
			// the assets the old scene held are freed only once they are unused.
			_sceneState = SceneState.Unload;

		}

	}

	#region Scene State

	protected void Awake()
	{
		

		//Keep the screen on
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		RestartCounter = 0;


		// Started before the state machine runs; SceneLoad waits for _doneTryLoadInterstitial, so
		// every scene load waits at least the 0.5 s delay on first start.
		StartCoroutine (TryLoadInterstitial ());

		//Don't destroy this gameObject
		DontDestroyOnLoad (gameObject);

		//Assign this 
		_applicationController = this;

		//Initialize the delegates with associated methods
		_updateDelegates = new UpdateDelegate[(int) SceneState.Count];
		_updateDelegates [(int)SceneState.Reset]    = SceneReset;
		_updateDelegates [(int)SceneState.Preload]  = ScenePreload;
		_updateDelegates [(int)SceneState.Load]     = SceneLoad;
		_updateDelegates [(int)SceneState.Unload]   = SceneUnload;
		_updateDelegates [(int)SceneState.Postload] = ScenePostload;
		_updateDelegates [(int)SceneState.Ready]    = SceneReady;
		_updateDelegates [(int)SceneState.Run]      = SceneRun;

		//Configure Animator
		_openParameterId = Animator.StringToHash (_openTransitionName);

		// The first scene loaded is always MainMenu, whatever scene holds this object.
		_nextSceneName = "MainMenu";

		_sceneState = SceneState.Reset;
	}

	/// <summary>
	/// Unity only calls a method named OnDestroy, so as written this one is never called by the
	/// engine.
	/// </summary>
	protected void OnDestory()
	{
		 
		if(_updateDelegates != null)
		{
			
			for(int i=0; i < (int)SceneState.Count; ++i)
			{
				
				_updateDelegates[i] = null;
				
			}
			
			_updateDelegates = null;
			
		}
		
		if(_applicationController != null)
		{
			
			_applicationController = null;
			
		}

	}
	// Use this for initialization
	protected void Start ()
	{

	}
	
	// Update is called once per frame
	protected void Update ()
	{

		//State machine 
		if(_updateDelegates[(int)_sceneState] != null)
		{
			
			_updateDelegates[(int)_sceneState]();
			
		}

	}

	//Reset state (Reset all variables here), store scene state
	private void SceneReset()
	{

		System.GC.Collect ();

		// The coroutine moves the state to Preload only when the open animation ends; until then
		// Reset stays active and this runs again every frame.
		StartCoroutine (OpenLoadScreen ());
		
	}
	
	//Pre-loading state (Load current scene with async)
	private void ScenePreload()
    {
		
		// Called once only, because the state changes to Load below; a second call would start a
		// second load.
		_sceneLoadTask = SceneManager.LoadSceneAsync (_nextSceneName);
		// From here on the scene counts as current; SwitchScene with this name is now ignored, and
		// a switch to another scene while this one loads is kept for SceneRun.
		_currentSceneName = _nextSceneName;
		_sceneState = SceneState.Load;
		
    }
	
	//Loading state (Whait until current scene it's load)
	private void SceneLoad()
    {
		
		// Both the scene load and the first interstitial request must be done before the screen
		// closes.
		if(_sceneLoadTask.isDone && _doneTryLoadInterstitial)
		{

			if(IAS_Manager.Instance != null)
			{
				
				IAS_Manager.Instance.ResetMainBanners();
				IAS_Manager.Instance.ResetBackscreenBanners();
				
			}

			StartCoroutine (CloseLoadScreen ());

			return;
			
		}


		// Runs on every frame until the load completes.
		ProgressBar.StartLoadIndicator ();
		
    }
	
	//Unloading scene state (Whait until current scene it's unload)
	private void SceneUnload()
	{

		// The first call starts the unload and later frames poll it; clearing the task afterwards
		// lets the next load start a new one.
		if (_resourceUnloadTask == null) {

			_resourceUnloadTask = Resources.UnloadUnusedAssets ();

		} else if (_resourceUnloadTask.isDone) {

			_resourceUnloadTask = null;

			ProgressBar.StopLoadIndicator ();

			_sceneState = SceneState.Postload;

		}

    }
	
	//State to execute any required after scene finished loading
	private void ScenePostload()
	{

		// Any interstitial still pending is dropped once a scene is ready, so an ad never shows
		// over a fresh scene.
		AdMob_Manager.Instance.CancelInterstitial ();

		_sceneState = SceneState.Ready;

    }
	
	//Ready scene state
	private void SceneReady()
	{
		
		System.GC.Collect ();
		
		_sceneState = SceneState.Run;
		
	}
	
	//Run scene state
	private void SceneRun()
	{
		
		if(_currentSceneName != _nextSceneName)
		{
			
			//Then reset to load a new scene
			_sceneState = SceneState.Reset;
			
		}
		
	}

	#endregion


	private bool _doneTryLoadInterstitial = false;
	/// <summary>
	/// Load interstitial on this scene.
	/// </summary>
	/// <returns>The try load interstitial.</returns>
	private IEnumerator TryLoadInterstitial()
	{
		
		// Waits a single 0.5 s and does not check again; it loads even if AdMob is still not
		// ready.
		if(!AdMob_Manager.AdMobAndroidReady)
		{
			
			yield return new WaitForSeconds(0.5f);
			
		}
		
		AdMob_Manager.Instance.LoadInterstitial (false);
		
		yield return new WaitForSeconds(0.5f);
		
		_doneTryLoadInterstitial = true;
		
	}

}

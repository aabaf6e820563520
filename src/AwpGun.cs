/*
 * Runs the AWP's fire, bolt and reload cycle and its scope zoom. The cycle is a small state
 * machine: Awake fills a delegate table indexed by GunState, and Update calls the handler for the
 * current state each frame. Shoot starts a cycle only from Idle. The handlers wait for the
 * matching animator state to finish before moving on, so a shot goes Shoot, then Bolt, then Idle.
 * Aim, ZoomIn and ZoomOut set a target field of view, and Update eases the player camera toward
 * that target while the scope is up.
 */
using UnityEngine;
using System.Linq;

public class AwpGun : MonoBehaviour, IGun
{
    /// <summary>
    /// Count is not a real state; it sizes the delegate table, so any new state must go before it.
    /// </summary>
    private enum GunState
    {
        Idle = 0,
        Shoot,
        Bolt,
        Reload,

        Count
    }

    private delegate void UpdateDelegate();

    public string Key
    {
        get {
            return Consts.awpKey;
        }
    }

    public GameObject BehaviourObject 
    {
        get { return this.gameObject; }
    } 

    public Camera playerCamera;
    public Camera gunCamera;

    public Animator anim;

    public AudioSource audioSource;

    /// <summary>
    /// cage is the magazine size, and ammo is the reserve outside the magazine.
    /// </summary>
    public int cage = 10;
    public int ammo = 20;

    public int power = 100;
    public float length = 2000.0f;
    public int multiplicity = 4;

    [Header("Sound clip names")]
    public AudioClip shootAudio;
    public AudioClip boltAudio;
    public AudioClip reloadAudio;

    public float boltSpeed = 1.0f;
    public float reloadSpeed = 1.0f;

    [Header("Animation clip names")]
    public string idleClipName = "Idle";
    public string shootClipName = "Shoot";
    public string boltClipName = "Bolt";
    public string reloadClipName = "Reload";

    /// <summary>
    /// Zoom targets are always measured from _fieldOfView, which Awake reads once, and never from
    /// the camera's current value.
    /// </summary>
    private float _targetFieldOfView;
    private float _fieldOfView;
    private bool _isAim;
    private int _currentMultiplicity;
    private int _currentCage;
    private GunState _gunState;
    float _smooth = 8.0f;
    float _zoomIn = 6.0f;

    UpdateDelegate[] _updateDelegates;

    #region Interface impl methods

    public float Length
    {
        get {
            return length;
        }
    }

    public int Power
    {
        get {
            return power;
        }
    }

    public Camera HeadCamera
    {
        get {
            return gunCamera;
        }
    }

    public int SightMultiplicity
    {
        get {
            return multiplicity;
        }
    }

    public int CurrentCage
    {
        get {
            return _currentCage;
        }
    }

    public int Ammo
    {
        get {
            return ammo;
        }
    }

    #endregion

    #region Implement methods

    public void ZoomIn()
    {
        // Each step narrows the view by _zoomIn degrees. With a base of 60, _zoomIn 6 and
        // multiplicity 4, the targets are 54, 48, 42 and 36.
        if (_currentMultiplicity < multiplicity) {
            _currentMultiplicity++;
            _targetFieldOfView = _fieldOfView - _zoomIn * _currentMultiplicity;
        }
    }

    public void ZoomOut()
    {
        // Stepping back down to 0 sets the target to the unzoomed base, for example 60.
        if (_currentMultiplicity > 0) {
            _currentMultiplicity--;
            _targetFieldOfView = _fieldOfView - _zoomIn * _currentMultiplicity;
        }
    }

    public void Aim()
    {
        // Entering the scope always starts at step 1, whatever the zoom was the last time.
        _isAim = !_isAim;
        if (_isAim) {
            _currentMultiplicity = 0;
            ZoomIn();
        } else {
            // Leaving the scope snaps straight back to the value read in Awake.
            playerCamera.fieldOfView = _fieldOfView;
        }
    }

    public void Shoot()
    {
        // Presses made while a shot, bolt or reload animation is playing are ignored.
        if (_gunState == GunState.Idle) {

            if (_currentCage <= 0 && ammo == 0) {
                
                print("Ammo is null!");
            
            } else if (_currentCage == 0 && ammo != 0) {
                
                // Reserve drops by a full magazine, or to 0 when less remains.
                _currentCage = Mathf.Min(cage, ammo);
                ammo -= _currentCage;

                // This checks whether the controller has a Reload parameter. If it has none, the
                // bolt animation stands in for the reload, and BoltHandler then returns the gun to
                // Idle.
                AnimatorControllerParameter reloadParam = (from p in anim.parameters
                              where p.name == "Reload"
                              select p).SingleOrDefault();
                if (reloadParam != null) {
                    anim.speed = reloadSpeed;
                    anim.SetBool("Reload", true);
                    _gunState = GunState.Reload;
                } else {
                    anim.speed = boltSpeed;
                    anim.SetBool("Bolt", true);
                    _gunState = GunState.Bolt;
                }
                
                PlayReloadAudio();
            
            } else if (_currentCage > 0 && ammo >= 0) {

                // The round is taken by the shot itself, so the last one in the magazine fires too.
                _currentCage--;
                GameController.DetectedTarget();

                anim.SetBool("Shoot", true);
                _gunState = GunState.Shoot;
                
                PlayShootAudio();
            }

        }
    }

    public void PlayShootAudio()
    {
        audioSource.PlayOneShot(shootAudio);
    }

    public void PlayBoltAudio()
    {
        audioSource.PlayOneShot(boltAudio);
    }

    public void PlayReloadAudio()
    {
        audioSource.PlayOneShot(reloadAudio);
    }

    public void Reload()
    {
        // Only logs a message. Magazine refills happen inside Shoot.
        print(this.GetType() + " reload.");
    }

    #endregion

    #region Unity methods

    void Awake()
    {
        _fieldOfView = playerCamera.fieldOfView;
        // The gun starts with a full magazine and the full reserve.
        _currentCage = cage;

        _updateDelegates = new UpdateDelegate[(int)GunState.Count];
        _updateDelegates[(int)GunState.Idle] = IdleHandler;
        _updateDelegates[(int)GunState.Shoot] = ShootHandler;
        _updateDelegates[(int)GunState.Bolt] = BoltHandler;
        _updateDelegates[(int)GunState.Reload] = ReloadHandler;

        _gunState = GunState.Idle;
    }

    void OnDestroy()
    {
        if (_updateDelegates != null) {
            for (int i = 0; i < (int)GunState.Count; i++) {
                _updateDelegates[i] = null;
            }
            _updateDelegates = null;
        }
    }

    void Update()
    {
        if (_updateDelegates[(int)_gunState] != null) {
            _updateDelegates[(int)_gunState]();
        }
        // Lerp moves a fraction of the remaining gap each frame, about deltaTime × 8, so the zoom
        // eases in and slows as it nears the target.
        if (_isAim) {
            playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, _targetFieldOfView, Time.deltaTime * _smooth);
        }
    }

    #endregion

    #region Update methods

    void IdleHandler()
    {
        // Puts the speed back to normal after bolt or reload set it to their own values.
        anim.speed = 1.0f;
    }

    void BoltHandler()
    {
        // The check waits until the animator is actually in the Bolt state, not blending, and has
        // played it once through (normalizedTime reaches 1). Otherwise the frame right after
        // SetBool would end the state too early.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Bolt") && !anim.IsInTransition(0)) {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
                anim.SetBool("Bolt", false);
                _gunState = GunState.Idle;
            }
        }
    }

    void ReloadHandler()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && !anim.IsInTransition(0)) {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
                anim.SetBool("Reload", false);
                _gunState = GunState.Idle;
            }
        }
    }

    void ShootHandler()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot") && !anim.IsInTransition(0)) {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
                // Every shot chains straight into a bolt cycle, at boltSpeed and with the bolt
                // sound, before the gun can fire again.
                anim.speed = boltSpeed;
                anim.SetBool("Bolt", true);
                anim.SetBool("Shoot", false);
                _gunState = GunState.Bolt;
                PlayBoltAudio();
            }
        }
    }

    #endregion

}

/*
 * Drives an enemy soldier through patrol, wait and fire, alarm, reload and death states. Awake
 * builds a delegate table indexed by Enums.EnemyState, and Update runs the current state's handler
 * every frame. Alarm and Die are the outside entry points. They only set the state, and the
 * handlers do the work: switching animations, steering the NavMeshAgent through wayPoints, firing
 * at the player, and at death telling GameController this enemy's instance id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public Image HealthBar;

    public HeadHiter headHiter;
    public BodyHiter bodyHiter;

    public int health = 100;

    //tell how often enemy fires
    public float fireRate = 0.3f;

    public float maxWaitTime = 7.0f;
    public float minWaitTime = 3.0f;

    public Transform player;

    public AudioSource audioSource;
    public AudioClip shootClip;

    public NavMeshAgent navMeshAgent;

    public Animation anim;
    public Transform[] wayPoints;
    //ammo for thus particular enemy
    int _ammo = 30;
    delegate void UpdateDelegate();
    UpdateDelegate[] _updateDelegates;

    Enums.EnemyState _enemyState;

    int _index;
    float _waitTime;
    float _waitTimer;
    bool _alarm;
    float _timefire;
    float _speed;
    float _hitRoll;

    void Awake()
    {
        // Gives the head and body hit colliders a reference back to this enemy.
        headHiter.SetHealth(this);
        bodyHiter.SetHealth(this);

        _updateDelegates = new UpdateDelegate[(int)Enums.EnemyState.Count];
        _updateDelegates[(int)Enums.EnemyState.Idle]   = IdleEnemy;
        _updateDelegates[(int)Enums.EnemyState.Patrol] = PatrolEnemy;
        _updateDelegates[(int)Enums.EnemyState.Alarm]  = AlarmEnemy;
        _updateDelegates[(int)Enums.EnemyState.Dead]   = DeadEnemy;
        _updateDelegates[(int)Enums.EnemyState.Reload] = ReloadEnemy;
    }

    void Start()
    {
        // The base speed is cached here, so alarm mode can double it and calm mode can restore it.
        _speed            = navMeshAgent.speed;
        anim.wrapMode     = WrapMode.Loop;
        _enemyState       = Enums.EnemyState.Patrol;
    }
    
    void Update()
    {
        if (_updateDelegates[(int)_enemyState] != null) {
            _updateDelegates[(int)_enemyState]();
        }
        // Dividing by 100.0f keeps this a float division. For example, health 40 gives 0.4, where
        // integer division would give 0.
        HealthBar.fillAmount = health / 100.0f;
    }

    public void Alarm()
    {
        // AlarmEnemy flips _alarm each time it runs, so a second Alarm call calms the enemy again.
        _enemyState = Enums.EnemyState.Alarm;
    }

    public void Die()
    {
        _enemyState = Enums.EnemyState.Dead;
    }

    void PlayShoot()
    {
        audioSource.clip = shootClip;
        audioSource.Play();

        // Each shot has about a one-in-two chance to hurt the player, with 1.5 passed to
        // HUDController.UpdateHealth.
        _hitRoll = UnityEngine.Random.Range(0.0f, 1.0f);
        if (_hitRoll >= 0.5f) {
            HUDController.UpdateHealth(1.5f);
        }
    }

    IEnumerator AnimDelay()
    {
        anim.CrossFade("Die forward");    
        // The death report waits for the full length of the death clip.
        yield return new WaitForSeconds(anim["Die forward"].length);
        if (!GameController.IsNull) {
            GameController.EnemyDie(GetInstanceID());
        }
        
    }

    IEnumerator ReloadDelay()
    {
        _ammo = 30;
        anim.CrossFade("Reload_rifle");
        yield return new WaitForSeconds(anim["Reload_rifle"].length);
        _enemyState = Enums.EnemyState.Idle;
    }

    #region Update methods
    /// <summary>
    /// Иделное состояние врага
    /// </summary>
    private void IdleEnemy()
    {
        // This handler only works once the agent has arrived. While it is still moving, the wait
        // timer keeps being reset.
        if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance) {
            if (_alarm) {
                if (_ammo == 0) {
                    _enemyState = Enums.EnemyState.Reload;
                }
                anim.CrossFade("Standing firing 1");
                transform.LookAt(player);
                
                //shooting
                //time between fires
                if (_timefire == 0) {
                    _timefire = Time.time;
                }
                //check time
                if (_timefire + fireRate < Time.time) {
                    _ammo--;
                    PlayShoot();
                    _timefire = Time.time;
                }
            } else {
                anim.CrossFade("Idle 2 (gun down)");
            }

            _waitTimer += Time.deltaTime;

            if (_waitTimer >= _waitTime) {
                // The waypoints wrap around. With 3 of them, the order is 0, 1, 2, 0, and so on.
                if (_index == wayPoints.Length - 1) {
                    _index = 0;
                } else {
                    _index ++;
                }
                _waitTimer = 0.0f;
                _enemyState = Enums.EnemyState.Patrol;
            }
        } else {
            _waitTimer = 0.0f;
        }
    }

    /// <summary>
    /// Патруль состояние врага
    /// </summary>
    private void PatrolEnemy()
    {
        if (_alarm) {
            anim.CrossFade("Run (gun down)");
        } else {
            anim.CrossFade("Walk (gun down)");
        }
        
        // The destination is set again every frame to the current waypoint. A 0 remaining distance
        // means the enemy has arrived and should wait for a random time between minWaitTime and
        // maxWaitTime.
        navMeshAgent.destination = wayPoints[_index].position;
        
        if (navMeshAgent.remainingDistance == 0.0f) {
            _waitTime = UnityEngine.Random.Range(minWaitTime, maxWaitTime);
            _enemyState = Enums.EnemyState.Idle;
        }
    }

    /// <summary>
    /// Состояние вражеской тревоги
    /// </summary>
    private void AlarmEnemy()
    {
        _alarm = !_alarm;
        if (_alarm) {
            // The alarm runs at double speed, and the walk and run animations are chosen from
            // _alarm in PatrolEnemy.
            navMeshAgent.speed = _speed * 2.0f;
        } else {
            navMeshAgent.speed = _speed;
        }
        _enemyState = Enums.EnemyState.Patrol;
    }

    /// <summary>
    /// Смертное состояние врага
    /// </summary>
    private void DeadEnemy()
    {
        navMeshAgent.Stop();
        anim.wrapMode = WrapMode.Once;
        StartCoroutine(AnimDelay());        
        // Disabling the component stops Update, so this handler runs only once. The AnimDelay
        // coroutine keeps running, because disabling a MonoBehaviour does not stop its coroutines.
        enabled       = false;
    }

    private void ReloadEnemy()
    {
        // Started once: ReloadDelay refills the ammo at its start, and switches the state back to
        // Idle when the animation ends.
        if (_ammo <= 0) {
            StartCoroutine(ReloadDelay());
        }
    }


    #endregion
}

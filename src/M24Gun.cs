using UnityEngine;
using System.Linq;

/// <summary>
/// Класс описывающий снайперскую винтовку "M24".
/// </summary>
public class M24Gun : MonoBehaviour, IGun
{
    /// <summary>
    /// Состояния оружия.
    /// </summary>
    private enum GunState
    {
        /// <summary>
        /// Ожидание.
        /// </summary>
        Idle,
        /// <summary>
        /// Выстрел.
        /// </summary>
        Shoot,
        /// <summary>
        /// Передергивание затвора.
        /// </summary>
        Bolt,
        /// <summary>
        /// Перезарядка.
        /// </summary>
        Reload,
        /// <summary>
        /// Максимальное кол-во перечислений.
        /// </summary>
        Count
    }

    /// <summary>
    /// Указывает на функцию обновления состояния.
    /// </summary>
    private delegate void UpdateDelegate();

    /// <summary>
    /// Камера, которая находится на игроке ("Player").
    /// </summary>
    public Camera playerCamera;
    /// <summary>
    /// Камера, которая прикреплена к оружию.
    /// </summary>
    public Camera gunCamera;
    /// <summary>
    /// Контролер анимаций, который прикреплен к оружию.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Источник звука.
    /// </summary>
    public AudioSource audioSource;

    [Header("Sound clip names")]
    /// <summary>
    /// Звук выстрела оружия.
    /// </summary>
    public AudioClip shootAudio;
    /// <summary>
    /// Звук передергивания затвора.
    /// </summary>
    public AudioClip boltAudio;
    /// <summary>
    /// Звук перезарядки магазина.
    /// </summary>
    public AudioClip reloadAudio;

    /// <summary>
    /// Количество патрон в обойме.
    /// </summary>
    public int cage = 10;
    /// <summary>
    /// Количество патрон в магазине.
    /// </summary>
    public int ammo = 20;
    /// <summary>
    /// Убойная сила оружия.
    /// </summary>
    public int power = 100;
    /// <summary>
    /// Максимальная дистанция для поражения цели.
    /// </summary>
    public float length = 2000f;
    /// <summary>
    /// Кратность увеличения прицела оружия.
    /// </summary>
    public int multiplicity = 3;
    /// <summary>
    /// Значение ускорения за проигрывания клипа анимация при передергивании затвора.
    /// </summary>
    public float boltSpeed = 1;
    /// <summary>
    /// Значение ускорения за проигрывания клипа анимация при перезарядке обоймы.
    /// </summary>
    public float reloadSpeed = 1;

    [Header("Animation clip names")]
    /// <summary>
    /// Имя клипа анимации бездействия оружия.
    /// </summary>
    public string idleClipName = "Idle";
    /// <summary>
    /// Имя клипа анимации стрельбы.
    /// </summary>
    public string shootClipName = "Shoot";
    /// <summary>
    /// Имя клипа анимации передергивания затвора оружия.
    /// </summary>
    public string boltClipName = "Bolt";
    /// <summary>
    /// Имя клипа анимации перезарядки обоймы.
    /// </summary>
    public string reloadClipName = "Reload";

    private float _targetFieldOfView;
    /// <summary>
    /// Base field of view, read from the player camera in Awake; every zoom level is measured down
    /// from it.
    /// </summary>
    private float _fieldOfView;
    /// <summary>
    /// Lerp rate per second in Update; at 60 frames per second each frame closes about 8/60,
    /// roughly 13 percent, of the gap to the target.
    /// </summary>
    private float _smooth = 8f;
    /// <summary>
    /// Degrees taken off the field of view per zoom level.
    /// </summary>
    private float _zoomIn = 6f;

    private bool _isAim;
    /// <summary>
    /// Zoom level, kept between 0 and multiplicity by ZoomIn and ZoomOut.
    /// </summary>
    private int _currentMultiplicity;
    /// <summary>
    /// Rounds left in the loaded cage; set to cage in Awake and taken one a shot in Shoot.
    /// </summary>
    private int _currentCage;

    /// <summary>
    /// Only Idle accepts a new shot; Shoot, Bolt and Reload are left by their handlers once the
    /// clip finishes.
    /// </summary>
    private GunState _gunState;
    /// <summary>
    /// Indexed by (int)GunState, so its length is GunState.Count and the enum order must match the
    /// slots filled in Awake.
    /// </summary>
    private UpdateDelegate[] _updateDelegates;

    /// <summary>
    /// Имя класса оружия.
    /// </summary>
    public string Key
    {
        get { return Consts.m24Key; }
    }

    /// <summary>
    /// Объект к которому привязан данный класс.
    /// </summary>
    public GameObject BehaviourObject
    {
        get { return gameObject; }
    }

    /// <summary>
    /// Максимальная дистанция стрельбы оружия.
    /// </summary>
    public float Length
    {
        get { return length; }
    }

    /// <summary>
    /// Мощность оружия.
    /// </summary>
    public int Power
    {
        get { return power; }
    }

    /// <summary>
    /// Камера прикрепленная к панели прицела оружия.
    /// </summary>
    public Camera HeadCamera
    {
        get { return gunCamera; }
    }


    /// <summary>
    /// Кратность увиличения прицела оружия.
    /// </summary>
    public int SightMultiplicity
    {
        get { return multiplicity; }
    }

    /// <summary>
    /// Количество патрон в обойме.
    /// </summary>
    public int CurrentCage
    {
        get { return _currentCage; }
    }

    /// <summary>
    /// Количество патрон в магазине.
    /// </summary>
    public int Ammo
    {
        get { return ammo; }
    }

    /// <summary>
    /// Функция увеличения кратности прицела.
    /// </summary>
    public void ZoomIn()
    {
        if (_currentMultiplicity < multiplicity)
        {
            _currentMultiplicity++;
            // Target = base - 6 * level; with a base of 60 and multiplicity 3, levels 1 to 3 give
            // 54, 48 and 42.
            _targetFieldOfView = _fieldOfView - (_zoomIn * _currentMultiplicity);
        }
    }

    /// <summary>
    /// Функция уменьшения кратности прицела.
    /// </summary>
    public void ZoomOut()
    {
        if (_currentMultiplicity > 0)
        {
            _currentMultiplicity--;
            // At level 0 the target is the base field of view itself.
            _targetFieldOfView = _fieldOfView - (_zoomIn * _currentMultiplicity);
        }
    }

    /// <summary>
    /// Функция включения/выключения прицела.
    /// </summary>
    public void Aim()
    {
        // Toggles the scope, so each call flips between aimed and not aimed.
        _isAim = !_isAim;
        if (_isAim)
        {
            // Entering the scope always restarts at level 1, since ZoomIn runs right after this
            // reset.
            _currentMultiplicity = 0;
            ZoomIn();
        }
        else
        {
            // Snaps back at once: Update only lerps while aiming, so nothing would restore the
            // view otherwise.
            playerCamera.fieldOfView = _fieldOfView;
        }
    }

    /// <summary>
    /// Функции выстрела.
    /// </summary>
    public void Shoot()
    {
        // A press during Shoot, Bolt or Reload is dropped, so no shot can start until the previous
        // clip chain has returned to Idle.
        if (_gunState == GunState.Idle)
        {
            // Cage and spare ammo both empty: only a console message, state stays Idle.
            if (_currentCage <= 0 && ammo == 0)
            {
                // не хватает патрон.
                print("Ammo is null!");
            }

            else if (_currentCage == 0 && ammo != 0)
            {
                // A full cage is taken from the spare ammo, or all of it when less is left.
                _currentCage = Mathf.Min(cage, ammo);
                ammo -= _currentCage;
                // SingleOrDefault gives null when the controller has no "Reload" parameter and
                // throws if it has more than one.
                var reload = anim.parameters.SingleOrDefault(p => p.name == "Reload");
                if (reload != null)
                {
                    anim.speed = reloadSpeed;
                    anim.SetBool("Reload", true);
                    _gunState = GunState.Reload;
                }
                else
                {
                    // Controllers without a Reload parameter play the bolt clip as the reload
                    // instead.
                    anim.speed = boltSpeed;
                    anim.SetBool("Bolt", true);
                    _gunState = GunState.Bolt;
                }
                // Plays for both the Reload and the Bolt path.
                PlayReloadAudio();
            }

            else if (_currentCage > 0 && ammo >= 0)
            {
                // The round is taken by the shot itself, so the last one in the cage fires too.
                _currentCage--;
                // The hit check runs on the press itself, before the shoot clip plays.
                GameController.DetectedTarget();
                anim.SetBool("Shoot", true);
                _gunState = GunState.Shoot;
                PlayShootAudio();
            }
        }
    }

    /// <summary>
    /// Проигрывает клип <b>shootAudio</b> из источника звука.
    /// </summary>
    public void PlayShootAudio()
    {
        audioSource.PlayOneShot(shootAudio);
    }

    /// <summary>
    /// Проигрывает клип <b>boltAudio</b> из источника звука.
    /// </summary>
    public void PlayBoltAudio()
    {
        audioSource.PlayOneShot(boltAudio);
    }

    /// <summary>
    /// Проигрывает клип <b>reloadAudio</b> из источника звука.
    /// </summary>
    public void PlayReloadAudio()
    {
        audioSource.PlayOneShot(reloadAudio);
    }

    /// <summary>
    /// Выводит в консоль сообщение с именем класса переопределенным методом <b>Reload</b>.
    /// </summary>
    public void Reload()
    {
        print(GetType() + " reload.");
    }

    /// <summary>
    /// Метод вызывается при создании класса.
    /// </summary>
    void Awake()
    {
        // Начальное значение угла обзора камеры.
        _fieldOfView = playerCamera.fieldOfView;
        // The gun starts with a full cage on top of the spare ammo.
        _currentCage = cage;

        // Every GunState value below Count gets a handler, so Update can call any slot.
        _updateDelegates = new UpdateDelegate[(int)GunState.Count];
        _updateDelegates[(int)GunState.Idle]   = new UpdateDelegate(IdleHandler);
        _updateDelegates[(int)GunState.Shoot]  = new UpdateDelegate(ShootHandler);
        _updateDelegates[(int)GunState.Bolt]   = new UpdateDelegate(BoltHandler);
        _updateDelegates[(int)GunState.Reload] = new UpdateDelegate(ReloadHandler);

        // Idle first, so Shoot is accepted straight after spawn.
        _gunState = GunState.Idle;
    }

    /// <summary>
    /// Метод вызывается при удалении класса.
    /// </summary>
    void OnDestroy()
    {
        // Guards against a second cleanup or an Awake that never ran.
        if (_updateDelegates != null)
        {
            for (int i = 0; i < (int)GunState.Count; i++)
            {
                _updateDelegates[i] = null;
            }
            _updateDelegates = null;
        }
    }

    /// <summary>
    /// Метод вызывается перед отрисовкой(визуализацией) фрейма.
    /// </summary>
    void Update()
    {
        // The state handler runs before the zoom lerp each frame.
        if(_updateDelegates[(int)_gunState] != null) _updateDelegates[(int)_gunState]();

        // если сcтояние "Прицел".
        if (_isAim)
        {
            // устонавливаем угол обзора камеры.
            playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, _targetFieldOfView, Time.deltaTime * _smooth);
        }
    }

    /// <summary>
    /// Состояние обработки бездействия.
    /// </summary>
    private void IdleHandler()
    {
        // Resets the speed that Shoot and ShootHandler raise for bolt and reload clips.
        anim.speed = 1;
    }

    /// <summary>
    /// Состояние обработки передергивания затвора.
    /// </summary>
    private void BoltHandler()
    {
        // если текущая анимация является "Bolt" и не нименяеться переход между анимациями.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Bolt") && !anim.IsInTransition(0))
        {
            // если анимация завешилась(1 - НПО, 0 - НАО).
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                // Waiting for the "Bolt" state, no transition and normalizedTime of at least 1
                // keeps the state from ending on a clip still blending in.
                anim.SetBool("Bolt", false);
                _gunState = GunState.Idle;
            }
        }
    }

    /// <summary>
    /// Состояние обработки перезарядки обоймы магазина.
    /// </summary>
    private void ReloadHandler()
    {
        // если текущая анимация является "Reload" и не нименяеться переход между анимациями.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && !anim.IsInTransition(0))
        {
            // если анимация завешилась(1 - НПО, 0 - НАО).
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                // Clearing the flag before going Idle lets the controller leave the reload clip.
                anim.SetBool("Reload", false);
                _gunState = GunState.Idle;
            }
        }
    }

    /// <summary>
    /// Состояние обработки стрельбы.
    /// </summary>
    private void ShootHandler()
    {
        // если текущая анимация является "Shoot" и не нименяеться переход между анимациями.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot") && !anim.IsInTransition(0))
        {
            // если анимация завешилась(1 - НПО, 0 - НАО).
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                // After each shot the bolt clip follows at boltSpeed, and only its end returns the
                // gun to Idle.
                anim.speed = boltSpeed;
                anim.SetBool("Bolt", true);
                anim.SetBool("Shoot", false);
                _gunState = GunState.Bolt;
                PlayBoltAudio();
            }
        }
    }
}

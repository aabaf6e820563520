// Stand-in for the Unity engine: cameras, physics, animation, navigation, audio, input, settings
// and the device, each as plain as the game's scripts allow.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int cullingMask = -1;
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// The first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return PlayerLoop.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>
        /// The ray from the camera through a screen point, for a perspective view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tangent = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 direction = new Vector3((2f * position.x / Screen.width - 1f) * tangent * aspect,
                (2f * position.y / Screen.height - 1f) * tangent, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest sphere collider on an active object, on a layer in the mask, that the ray
        /// meets within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (SphereCollider sphere in PlayerLoop.Find(typeof(SphereCollider)).Cast<SphereCollider>())
            {
                if ((layerMask & (1 << sphere.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 toCenter = sphere.transform.position + sphere.transform.rotation * sphere.center - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float squaredMiss = toCenter.sqrMagnitude - along * along;
                float squaredRadius = sphere.radius * sphere.radius;
                if (squaredMiss > squaredRadius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(squaredRadius - squaredMiss);
                if (distance < 0f)
                {
                    distance = along + (float)Math.Sqrt(squaredRadius - squaredMiss);
                }
                if (distance >= 0f && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = sphere };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        private static readonly string[] _layerNames = new string[32];

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        /// <summary>
        /// The layer of that name in the project's layer table, or -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(_layerNames, layerName);
        }

        public static string LayerToName(int layer)
        {
            return _layerNames[layer] ?? "";
        }

        /// <summary>
        /// Fills the project's layer table (the host's part, as the editor's Tags and Layers).
        /// </summary>
        public static void SetLayerName(int layer, string layerName)
        {
            _layerNames[layer] = layerName;
        }
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            _name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        public bool IsName(string name)
        {
            return _name == name;
        }
    }

    /// <summary>
    /// Bool parameters only. The current state is the parameter last set true while it stays true,
    /// else the resting state; each state plays a one-second clip at speed.
    /// </summary>
    public class Animator : Behaviour, PlayerLoop.ITicking
    {
        private static readonly Dictionary<int, string> _hashNames = new Dictionary<int, string>();
        private readonly List<string> _trueBools = new List<string>();
        private float _stateTime;

        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        public float speed = 1f;
        /// <summary>
        /// The state when no parameter is true (the host's part, as the controller's default state).
        /// </summary>
        public string restingState = "Idle";

        public string currentState
        {
            get { return _trueBools.Count > 0 ? _trueBools[_trueBools.Count - 1] : restingState; }
        }

        public static int StringToHash(string name)
        {
            int hash = name.GetHashCode();
            _hashNames[hash] = name;
            return hash;
        }

        public void SetBool(string name, bool value)
        {
            string before = currentState;
            _trueBools.Remove(name);
            if (value)
            {
                _trueBools.Add(name);
            }
            if (currentState != before)
            {
                _stateTime = 0f;
            }
        }

        public void SetBool(int id, bool value)
        {
            SetBool(_hashNames[id], value);
        }

        public bool GetBool(string name)
        {
            return _trueBools.Contains(name);
        }

        public bool GetBool(int id)
        {
            return GetBool(_hashNames[id]);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState, _stateTime);
        }

        void PlayerLoop.ITicking.Tick()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                _stateTime += Time.deltaTime * speed;
            }
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public class AnimationState
    {
        public float length = 1f;
    }

    /// <summary>
    /// Legacy animation: remembers the clip it plays; clip lengths are set by the host.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public WrapMode wrapMode;

        public string playing { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                if (!_states.ContainsKey(name))
                {
                    _states.Add(name, new AnimationState());
                }
                return _states[name];
            }
        }

        public void CrossFade(string animation)
        {
            playing = animation;
        }
    }

    /// <summary>
    /// Walks its object straight toward the destination at speed, in scaled time.
    /// </summary>
    public class NavMeshAgent : Behaviour, PlayerLoop.ITicking
    {
        private Vector3 _destination;
        private bool _hasDestination;
        private bool _stopped;

        public float speed = 3.5f;
        public float stoppingDistance;

        public Vector3 destination
        {
            get { return _destination; }
            set { _destination = value; _hasDestination = true; }
        }

        public float remainingDistance
        {
            get { return _hasDestination ? Vector3.Distance(transform.position, _destination) : 0f; }
        }

        public void Stop()
        {
            _stopped = true;
        }

        void PlayerLoop.ITicking.Tick()
        {
            if (!_hasDestination || _stopped || !enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            Vector3 way = _destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? _destination : transform.position + way.normalized * step;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Plays nothing: there is no sound here.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Play()
        {
        }
    }

    /// <summary>
    /// Values kept between runs in the text file "prefs" in the program's folder, one a line:
    /// type (i, f or s), key and value, split by tabs.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string _path = System.IO.Path.Combine(AppContext.BaseDirectory, "prefs");
        private static readonly Dictionary<string, object> _values = Load();

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            CultureInfo culture = CultureInfo.InvariantCulture;
            if (!System.IO.File.Exists(_path))
            {
                return values;
            }
            foreach (string line in System.IO.File.ReadAllLines(_path))
            {
                string[] parts = line.Split('\t', 3);
                values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], culture) : parts[0] == "f" ? float.Parse(parts[2], culture) : (object)parts[2];
            }
            return values;
        }

        /// <summary>
        /// Writes every value to the file, as Unity does when the application quits.
        /// </summary>
        public static void Save()
        {
            System.IO.File.WriteAllLines(_path, _values.Select(pair => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}",
                pair.Value is int ? "i" : pair.Value is float ? "f" : "s", pair.Key, pair.Value)));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object value) && value is int result ? result : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _values.TryGetValue(key, out object value) && value is float result ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object value) && value is string result ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// Holds the key down for the next frame (the host's part, as the device's keys).
        /// </summary>
        public static void Hold(KeyCode key)
        {
            held.Add(key);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            Debug.Log("Open URL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application quit");
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The device: only its loading indicator, which spins or not.
    /// </summary>
    public static class Handheld
    {
        public static bool activityIndicatorSpinning { get; private set; }

        public static void StartActivityIndicator()
        {
            activityIndicatorSpinning = true;
        }

        public static void StopActivityIndicator()
        {
            activityIndicatorSpinning = false;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point relative to the rectangle's middle; the UI lies flat on the screen.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.screenPosition;
            return true;
        }
    }
}

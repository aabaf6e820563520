// Stand-in for the Unity engine: the player loop (life cycle, frames, coroutines, time) and scene
// loading. The host registers scenes and runs frames; the game's scripts see only Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames: Start, Update, coroutines, animation and navigation, LateUpdate, the end of
    /// the frame, then any scene load asked for during the frame.
    /// </summary>
    public static class PlayerLoop
    {
        public const float FrameStep = 1f / 30f;

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int ReadyFrame;
        }

        internal interface ITicking
        {
            void Tick();
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<ITicking> _ticking = new List<ITicking>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> _sceneLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>
        /// Behaviours made while a scene is built wait here for their Awake; null outside a build.
        /// </summary>
        private static List<MonoBehaviour> _building;
        private static bool _endOfFrame;

        /// <summary>
        /// Registers the code that builds a scene, as the editor would have laid it out.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            _scenes[sceneName] = build;
        }

        /// <summary>
        /// Runs one frame of FrameStep seconds.
        /// </summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;

            MonoBehaviour[] behaviours = _behaviours.ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(IsRunning))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(IsRunning))
            {
                Send(behaviour, "Update");
            }
            ResumeRoutines();
            foreach (ITicking part in _ticking.ToArray())
            {
                part.Tick();
            }
            foreach (MonoBehaviour behaviour in _behaviours.ToArray().Where(IsRunning))
            {
                Send(behaviour, "LateUpdate");
            }
            _endOfFrame = true;
            ResumeRoutines();
            _endOfFrame = false;
            Input.held.Clear();
            Resources.Tick();

            if (_sceneLoads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = _sceneLoads[0];
                _sceneLoads.RemoveAt(0);
                LoadScene(load.Key);
                load.Value.isDone = true;
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and starts time again; for a fresh run.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in _objects.ToArray())
            {
                Destroy(gameObject);
            }
            _routines.Clear();
            _sceneLoads.Clear();
            Time.timeAsDouble = 0;
            Time.timeScale = 1f;
            Time.frameCount = 0;
        }

        internal static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in _objects.ToArray().Where(o => o.transform.parent == null && !o.keepOnLoad))
            {
                Destroy(gameObject);
            }
            _building = new List<MonoBehaviour>();
            _scenes[sceneName]();
            List<MonoBehaviour> built = _building;
            _building = null;
            foreach (MonoBehaviour behaviour in built.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                Wake(behaviour);
            }
        }

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            _sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        internal static void Add(GameObject gameObject)
        {
            _objects.Add(gameObject);
        }

        internal static void Add(Component component)
        {
            if (component is ITicking part)
            {
                _ticking.Add(part);
            }
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
                if (_building != null)
                {
                    _building.Add(behaviour);
                }
                else if (behaviour.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
        }

        /// <summary>
        /// The object and its children have just become active: wakes what never woke, and enables
        /// the rest.
        /// </summary>
        internal static void Activate(GameObject gameObject)
        {
            if (_building != null)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    Wake(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static IEnumerable<Component> Find(Type type)
        {
            return _objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { Owner = owner, Body = body });
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        private static void Destroy(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                component.destroyed = true;
                _behaviours.Remove(component as MonoBehaviour);
                _ticking.Remove(component as ITicking);
            }
            gameObject.destroyed = true;
            _objects.Remove(gameObject);
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs the routine to its next yield and files it by what it waits for.
        /// </summary>
        private static void Step(Routine routine)
        {
            _routines.Remove(routine);
            if (!routine.Body.MoveNext())
            {
                return;
            }
            object wait = routine.Body.Current;
            if (wait is WaitForSeconds seconds)
            {
                seconds.until = Time.timeAsDouble + seconds.seconds;
            }
            bool nextFrame = wait == null || wait is WaitForSeconds || _endOfFrame;
            routine.ReadyFrame = Time.frameCount + (nextFrame ? 1 : 0);
            _routines.Add(routine);
        }

        /// <summary>
        /// Resumes the routines that wait for this point of the frame: after Update for null and
        /// WaitForSeconds, at the frame's end for WaitForEndOfFrame. Routines of destroyed objects
        /// stop.
        /// </summary>
        private static void ResumeRoutines()
        {
            foreach (Routine routine in _routines.ToArray())
            {
                object wait = routine.Body.Current;
                if (routine.Owner.destroyed)
                {
                    _routines.Remove(routine);
                }
                else if (routine.ReadyFrame <= Time.frameCount && _endOfFrame == wait is WaitForEndOfFrame
                         && !(wait is WaitForSeconds seconds && Time.timeAsDouble < seconds.until - 1e-6))
                {
                    Step(routine);
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue(type, out Dictionary<string, MethodInfo> methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                for (Type current = type; current != typeof(MonoBehaviour); current = current.BaseType)
                {
                    foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.GetParameters().Length == 0 && !methods.ContainsKey(method.Name))
                        {
                            methods.Add(method.Name, method);
                        }
                    }
                }
                _messages.Add(type, methods);
            }
            if (methods.TryGetValue(message, out MethodInfo found))
            {
                try
                {
                    found.Invoke(behaviour, null);
                }
                catch (TargetInvocationException exception)
                {
                    // As in Unity, an exception in a script is logged and the frame goes on.
                    Debug.LogError(exception.InnerException);
                }
            }
        }
    }

    public static class Time
    {
        internal static double timeAsDouble;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal double until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        private static readonly List<AsyncOperation> _unloads = new List<AsyncOperation>();

        /// <summary>
        /// Nothing to free here; the operation is done at the end of the frame, so a script sees it
        /// done the frame after.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            _unloads.Add(operation);
            return operation;
        }

        internal static void Tick()
        {
            _unloads.ForEach(operation => operation.isDone = true);
            _unloads.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at once: the objects of the scene before, but those kept, are destroyed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadScene(sceneName);
        }

        /// <summary>
        /// Loads the scene between this frame and the next; the operation is done then.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return PlayerLoop.LoadSceneAsync(sceneName);
        }
    }
}

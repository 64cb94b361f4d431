// Stand-in for the Unity engine's player loop (UnityEngine), with Time, Input, Random, Debug and
// Application. Engine is not Unity's: it is the host's side, the call that runs one frame and the
// call that empties the scene. Input.SetKey and the mousePosition setter are the host's too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<Object> sPendingDestroys = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
        private static double sTime;
        private static double sFixedTime;

        /// <summary>
        /// Runs one frame: FixedUpdate once per fixed step that the frame covers, Update, the particle
        /// systems, LateUpdate, then the destroys asked for; Start runs before a script's first call.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            sTime += deltaTime;
            Time.time = (float)sTime;
            Time.deltaTime = deltaTime;
            while (sFixedTime + Time.fixedDeltaTime <= sTime + 1e-5)
            {
                sFixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");
            foreach (ParticleSystem particleSystem in Object.FindObjectsOfType<ParticleSystem>())
            {
                particleSystem.Step(deltaTime);
            }
            Broadcast("LateUpdate");
            while (sPendingDestroys.Count > 0)
            {
                Object target = sPendingDestroys[0];
                sPendingDestroys.RemoveAt(0);
                DestroyNow(target);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Empties the scene, with no messages, and sets the clock and the input back to zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in sObjects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            sObjects.Clear();
            sPendingDestroys.Clear();
            sTime = 0;
            sFixedTime = 0;
            Time.time = 0f;
            Input.Reset();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in sObjects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.isActiveAndEnabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                if (behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Awake the first time the object is active, then OnEnable or OnDisable as the script's state
        // has changed.
        internal static void Refresh(MonoBehaviour behaviour, bool wasLive)
        {
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            bool live = behaviour.isActiveAndEnabled;
            if (live != wasLive)
            {
                Send(behaviour, live ? "OnEnable" : "OnDisable");
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            GameObject gameObject = target as GameObject;
            Component[] components = gameObject != null ? gameObject.GetComponentsInChildren<Component>(true) : new[] { (Component)target };
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, "OnDisable");
                }
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            foreach (Component component in components)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is Transform transform)
                {
                    component.gameObject.destroyed = true;
                    sObjects.Remove(component.gameObject);
                    transform.SetParent(null);
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!sMessages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                sMessages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception is logged and the other scripts go on.
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        private static readonly HashSet<string> sHeld = new HashSet<string>();
        private static readonly HashSet<string> sHeldLastFrame = new HashSet<string>();

        /// <summary>
        /// Set by the host; in screen pixels.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// The host holds or releases a key by its Unity name ("j", "mouse 0" for the left button).
        /// </summary>
        public static void SetKey(string name, bool held)
        {
            if (held)
            {
                sHeld.Add(name);
            }
            else
            {
                sHeld.Remove(name);
            }
        }

        public static bool GetKeyDown(string name) => sHeld.Contains(name) && !sHeldLastFrame.Contains(name);
        public static bool GetMouseButton(int button) => sHeld.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
        public static bool GetMouseButtonUp(int button) => !sHeld.Contains("mouse " + button) && sHeldLastFrame.Contains("mouse " + button);

        internal static void EndFrame()
        {
            sHeldLastFrame.Clear();
            sHeldLastFrame.UnionWith(sHeld);
        }

        internal static void Reset()
        {
            sHeld.Clear();
            sHeldLastFrame.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Random
    {
        private static readonly System.Random sRandom = new System.Random();

        /// <summary>
        /// An int from min up to but not including max.
        /// </summary>
        public static int Range(int min, int max) => max > min ? sRandom.Next(min, max) : min;

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)sRandom.NextDouble();
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool isEditor => false;
    }
}

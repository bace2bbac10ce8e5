// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events), which can't run
// here: plain objects and components with the order of messages the game's scripts rely on. Host,
// at the bottom, is not Unity's API: it runs frames and pauses in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public Object()
        {
            objects.Add(this);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return objects.OfType<T>().FirstOrDefault(o => o.Active);
        }

        internal virtual bool Active
        {
            get { return true; }
        }

        internal static List<Object> objects = new List<Object>();
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal override bool Active
        {
            get { return activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour)
                (component as Behaviour).Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        internal void RefreshTree()
        {
            foreach (Behaviour behaviour in Tree().SelectMany(g => g.components.OfType<Behaviour>()).ToArray())
                behaviour.Refresh();
        }

        private bool active = true;
        private List<Component> components = new List<Component>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal override bool Active
        {
            get { return gameObject.activeInHierarchy; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                Refresh();
            }
        }

        internal virtual void Refresh()
        {
        }

        private bool isEnabled = true;
    }

    /// <summary>
    /// Messages and Invoke names are found by reflection, private methods included. Awake runs on
    /// the first activation, OnEnable and OnDisable on each change (never twice in a row), Start
    /// before the first Update. Deactivating the object stops its coroutines; invokes go on.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A name with no matching method is skipped silently here, since Send finds nothing to
        /// call, unlike Unity, which logs an error that the invoke couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Pending { method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(invoke => invoke.method == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Like Unity, a coroutine does not start on an inactive object.
            if (gameObject.activeInHierarchy)
                Resume(new Pending { routine = routine });
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal override void Refresh()
        {
            if (!gameObject.activeInHierarchy)
                routines.Clear();
            else if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            bool shouldLive = awoken && enabled && gameObject.activeInHierarchy;
            if (shouldLive == live)
                return;
            live = shouldLive;
            Send(live ? "OnEnable" : "OnDisable");
        }

        internal void Frame(int frame)
        {
            if (live && !started)
            {
                started = true;
                Send("Start");
            }
            if (live)
                Send("Update");
            foreach (Pending invoke in invokes.ToArray())
            {
                if (!invokes.Contains(invoke) || invoke.at > Time.time)
                    continue;
                if (invoke.repeat < 0)
                    invokes.Remove(invoke);
                invoke.at += invoke.repeat;
                Send(invoke.method);
            }
            foreach (Pending routine in routines.ToArray())
            {
                if (!routines.Contains(routine) || routine.frame >= frame || routine.at > Time.time)
                    continue;
                routines.Remove(routine);
                Resume(routine);
            }
        }

        /// <summary>
        /// An exception thrown by a message leaves Send unwrapped and stops the whole Host.Run
        /// loop, unlike Unity, which logs an exception from a script message and goes on with the
        /// next one.
        /// </summary>
        internal void Send(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            if (info != null)
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private void Resume(Pending routine)
        {
            if (!routine.routine.MoveNext() || !gameObject.activeInHierarchy)
                return;
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            routine.at = Time.time + (wait == null ? 0 : wait.seconds);
            routine.frame = Host.frame;
            routines.Add(routine);
        }

        private class Pending
        {
            public string method;
            public IEnumerator routine;
            public float at;
            public float repeat;
            public int frame;
        }

        private bool awoken;
        private bool live;
        private bool started;
        private List<Pending> invokes = new List<Pending>();
        private List<Pending> routines = new List<Pending>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field, so a child's position does not follow its parent here, unlike Unity,
        /// where moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation.eulerAngles = value; }
        }

        /// <summary>
        /// Unity's axes: yaw turns about y from +z towards +x, a positive pitch looks down.
        /// </summary>
        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch),
                    (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        /// <summary>
        /// A null parent throws NullReferenceException here, unlike Unity, where SetParent(null)
        /// moves the transform to the scene root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            gameObject.RefreshTree();
        }

        internal List<Transform> children = new List<Transform>();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// Holds a rotation as Euler angles in degrees.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0); }
        }

        public static Color yellow
        {
            get { return new Color(1, 1, 0); }
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    /// <summary>
    /// Scaled time: Host advances time and deltaTime by each frame's step times timeScale.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static string GetString(string key)
        {
            string value;
            return strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            strings[key] = value;
        }

        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static Dictionary<string, string> strings = new Dictionary<string, string>();
    }

    public static class Random
    {
        /// <summary>
        /// Unity's float Range includes max; here NextDouble stays below 1, so max comes back only
        /// through float rounding.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        internal static System.Random random = new System.Random();
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// There is no browser: the URL is printed and kept in OpenedURLs.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opened URL " + url);
            OpenedURLs.Add(url);
        }

        public static readonly List<string> OpenedURLs = new List<string>();
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.objects.Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    /// <summary>
    /// Plays no animation: it keeps its float parameters and the triggers it was given.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public readonly List<string> Triggers = new List<string>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// No game service: a reported achievement is printed, kept in Reported and counted a success.
    /// </summary>
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Achievement " + achievementID + " at " + progress + "%");
            Reported.Add(achievementID);
            callback(true);
        }

        public static readonly List<string> Reported = new List<string>();
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }

        internal float seconds;
    }

    /// <summary>
    /// Not Unity's API: plays the engine's part for a program or a test.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Runs frames of the given step (in unscaled seconds) for the given time.
        /// </summary>
        public static void Run(float seconds, float step = 1 / 32f)
        {
            for (float done = 0; done < seconds; done += step)
            {
                frame++;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (MonoBehaviour behaviour in Object.objects.OfType<MonoBehaviour>().ToArray())
                    behaviour.Frame(frame);
            }
        }

        /// <summary>
        /// Sends OnApplicationPause to every behaviour, as when the app goes to the background or
        /// comes back.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Object.objects.OfType<MonoBehaviour>().ToArray())
                behaviour.Send("OnApplicationPause", paused);
        }

        /// <summary>
        /// Deactivates and forgets every object and clears time, stored values and what the
        /// stand-ins kept, so that a test starts as a new install.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in Object.objects.OfType<GameObject>().ToArray())
                gameObject.SetActive(false);
            Object.objects.Clear();
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.ints.Clear();
            PlayerPrefs.strings.Clear();
            Random.random = new System.Random(1);
            Application.OpenedURLs.Clear();
            Social.Reported.Clear();
            AudioListener.pause = false;
            Soomla.KeyValueStorage.values.Clear();
            Soomla.Store.StoreInventory.balances.Clear();
            Heyzap.HZIncentivizedAd.ready = false;
            Heyzap.HZIncentivizedAd.Shown = 0;
            Heyzap.HZIncentivizedAd.ShowFails = false;
        }

        internal static int frame;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            if (calls != null)
                calls();
        }

        private UnityAction calls;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Text, Image, Slider and Button are plain Components here, with no messages and no enabled
    /// flag, unlike Unity's UI classes, which derive from MonoBehaviour.
    /// </summary>
    public class Text : Component
    {
        public string text = "";
        /// <summary>
        /// Starts as all zeros, transparent black, here and in Image, unlike Unity's UI graphics,
        /// which start white.
        /// </summary>
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Slider : Component
    {
        /// <summary>
        /// A plain field with no clamping and no onValueChanged event, unlike Unity's Slider, which
        /// clamps to its minValue and maxValue, 0 to 1 by default.
        /// </summary>
        public float value;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

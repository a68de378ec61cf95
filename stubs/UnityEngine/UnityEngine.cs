// Stand-in for Unity's engine (UnityEngine), which no registry serves: only the members that src/ calls,
// and the engine's loop (Engine) for the start and the tests. No rendering, no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // a component leaves its GameObject, a GameObject leaves the scene, after t seconds of engine time
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroyAt(obj, Engine.time + t);
        }
        public static GameObject Instantiate(GameObject original)
        {
            return new GameObject(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.awaking.Add(behaviour);
            return component;
        }
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
        // the active object of that name in the scene, else null
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform GetChild(int index)
        {
            return children[index];
        }
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.step(routine);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // a blank placeholder: there is no sound here
    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
        // a clip played once over the music: there is no sound device to play it on
        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        // no gameplay scene is here to load, so the load is over at once
        public bool isDone = true;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keyDown == key;
        }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.Company.ProductName";
        // no browser, device or gameplay scene here: what the engine was asked, for the start to print and the tests to read
        public static List<string> asked = new List<string>();

        public static void Quit()
        {
            asked.Add("quit");
        }
        public static void OpenURL(string url)
        {
            asked.Add("open URL " + url);
        }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            asked.Add("load level " + name);
            return new AsyncOperation();
        }
    }

    // kept across runs as Unity keeps them: in playerprefs.txt in the current folder, one key=value a line
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> saved()
        {
            if (prefs == null)
                prefs = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
            return prefs;
        }
        static void set(string key, string value)
        {
            saved()[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
        public static bool HasKey(string key)
        {
            return saved().ContainsKey(key);
        }
        public static int GetInt(string key)
        {
            return saved().TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : 0;
        }
        public static float GetFloat(string key)
        {
            return saved().TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : 0;
        }
        public static void SetInt(string key, int value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }
        public static void SetFloat(string key, float value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }
        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
            File.Delete(file);
        }
    }

    // the engine's loop, which Unity runs: frames of engine time, counted by frames and never by the clock
    public static class Engine
    {
        public static float time;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> awaking = new List<MonoBehaviour>();
        internal static KeyCode keyDown;
        static KeyCode pressed;
        static List<(IEnumerator routine, Func<bool> ready)> routines = new List<(IEnumerator, Func<bool>)>();
        static List<(Object obj, float at)> destroys = new List<(Object, float)>();

        public static int coroutines { get { return routines.Count; } }

        // the key is down during the next frame
        public static void pressKey(KeyCode key)
        {
            pressed = key;
        }
        // Awake then Start to new behaviours, Update to the enabled ones, then waits that are over and Destroys that are due
        public static void runFrame(float seconds)
        {
            time += seconds;
            keyDown = pressed;
            pressed = KeyCode.None;
            List<MonoBehaviour> waking = awaking.Where(b => b.gameObject.activeInHierarchy).ToList();
            awaking.RemoveAll(waking.Contains);
            waking.ForEach(b => send(b, "Awake"));
            waking.ForEach(b => send(b, "Start"));
            var resuming = routines.ToList();
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !awaking.Contains(b)).ToList().ForEach(b => send(b, "Update"));
            foreach (var r in resuming.Where(r => r.ready()))
            {
                routines.Remove(r);
                step(r.routine);
            }
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                destroy(d.obj);
            }
            keyDown = KeyCode.None;
        }
        // empties the scene before it is built again
        public static void clear()
        {
            objects.ToList().ForEach(destroy);
            awaking.Clear();
            routines.Clear();
            destroys.Clear();
            Application.asked.Clear();
            time = 0;
        }
        // runs a coroutine to its next yield, and waits there: seconds, a load, or null for the next frame
        internal static void step(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            object wait = routine.Current;
            float due = time + (wait is WaitForSeconds w ? w.seconds : 0);
            routines.Add((routine, () => wait is AsyncOperation load ? load.isDone : time >= due));
        }
        internal static void destroyAt(Object obj, float at)
        {
            destroys.Add((obj, at));
        }
        static void destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => send(b, "OnDestroy"));
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour behaviour)
                    send(behaviour, "OnDestroy");
            }
        }
        static void send(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

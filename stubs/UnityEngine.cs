// Stand-in for the Unity engine, not the engine: only the members this project calls, kept in
// memory, writing what it is asked to do (a scene load, a URL, a log line) to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// DontDestroyOnLoad does nothing here, while Unity keeps the object through scene loads.
    /// </summary>
    public class Object
    {
        public string name;
        public static void DontDestroyOnLoad(Object target) { }
        public static void DestroyImmediate(Object obj) { GameObject.all.Remove(obj as GameObject); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        // Every object of the scene, as the engine holds them.
        public static List<GameObject> all = new List<GameObject>();
        public string tag;
        public Transform transform;
        public bool activeSelf = true;
        List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; all.Add(this); }
        // An object under an inactive parent is inactive too.
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// This only sets the flag, while Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity, which by default returns a
            // component only from an active object.
            return all.Where(g => g.transform.parent == transform).Select(g => g.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
        }
        // Calls the method of that name on each component, private ones too, as the engine calls Awake, Start and a button's OnClick.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components)
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A name that no component has is skipped silently here, while Unity by default
                // logs an error that the message has no receiver.
                if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
        public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
        public Transform FindChild(string name) { GameObject child = GameObject.all.Find(g => g.transform.parent == this && g.name == name); return child == null ? null : child.transform; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Time { public static float timeScale = 1; }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
    public static class Application { public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); } }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int loadedScene = -1;
        /// <summary>
        /// This only records the index, and unlike Unity it unloads no object of the current scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { loadedScene = sceneBuildIndex; Console.WriteLine("LoadScene " + sceneBuildIndex); }
    }
}

// Stand-in for the Unity engine: objects, behaviours and the frame loop that the scripts run on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// The copy is active even when the original is not, and its components are shallow copies
    /// still pointing at the original's objects. Unity instead keeps the active state and points
    /// references inside the copy at the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.localRotation = rotation;
        copy.components.AddRange(original.components.Select(c => c.Clone(copy)));
        return copy;
    }

    /// <summary>
    /// Only a destroyed GameObject leaves the scene here; a destroyed component stays on its
    /// object, unlike Unity, which removes it.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f)
    {
        Engine.doomed.Add((obj, Time.time + t));
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.added.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Transform is not in the component list, so this gives null for Transform, unlike Unity,
    /// which returns the object's transform.
    /// </summary>
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal Component Clone(GameObject owner)
    {
        Component clone = (Component)MemberwiseClone();
        clone.gameObject = owner;
        return clone;
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion localRotation = Quaternion.identity;
    public Transform parent;

    public Vector3 forward => localRotation * Vector3.forward;

    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void Translate(Vector3 translation) => position = position + localRotation * translation;

    public void SetParent(Transform parent) => this.parent = parent;
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// The frame loop: the host calls Frame for each fixed step of game time.
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<GameObject> added = new();
    internal static List<(Object obj, float time)> doomed = new();
    internal static string pendingScene;
    static HashSet<MonoBehaviour> started = new();
    static List<(MonoBehaviour owner, IEnumerator body, int frame, float time)> routines = new();

    public static void Frame()
    {
        Time.frameCount++;
        Time.time = Time.frameCount * Time.deltaTime;
        Active<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
        Active<MonoBehaviour>().ForEach(b => Call(b, "FixedUpdate"));
        Physics.Step();
        Active<MonoBehaviour>().ForEach(b => Call(b, "Update"));
        foreach (var routine in routines.ToList())
        {
            if (routine.owner.gameObject.activeSelf && Time.frameCount > routine.frame && Time.time >= routine.time)
            {
                routines.Remove(routine);
                Resume(routine.owner, routine.body);
            }
        }

        // Frame end: due destroys, a pending scene, then the objects made during the frame join.
        foreach (var due in doomed.Where(d => Time.time >= d.time).ToList())
        {
            doomed.Remove(due);
            objects.Remove(due.obj as GameObject);
            routines.RemoveAll(r => r.owner.gameObject == due.obj);
        }
        if (pendingScene != null)
        {
            objects.Clear();
            added.Clear();
            doomed.Clear();
            routines.Clear();
            SceneManagement.SceneManager.buildSettings[pendingScene]();
            pendingScene = null;
        }
        objects.AddRange(added);
        added.Clear();
        Input.Clear();
    }

    // Runs a coroutine to its next yield; it goes on after a frame, or the seconds it asks for.
    internal static void Resume(MonoBehaviour owner, IEnumerator body)
    {
        if (body.MoveNext())
        {
            routines.Add((owner, body, Time.frameCount, Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }
    }

    internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
    {
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }
}

public static class Time
{
    public static float time;
    public static int frameCount;
    /// <summary>
    /// Every frame is 0.02 s here, unlike Unity, whose deltaTime is the measured length of the last
    /// frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float fixedDeltaTime => deltaTime;
}

public static class Input
{
    public static float mouseX, mouseY;
    public static bool[] buttonDown = new bool[3], buttonUp = new bool[3];

    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : mouseY;

    public static bool GetMouseButtonDown(int button) => buttonDown[button];

    public static bool GetMouseButtonUp(int button) => buttonUp[button];

    internal static void Clear()
    {
        mouseX = mouseY = 0f;
        buttonDown = new bool[3];
        buttonUp = new bool[3];
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static float Range(float min, float max) => min + random.Next(16777217) / 16777216f * (max - min);

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Screen
{
    public static int width = 640, height = 480;
}

public static class Application
{
    public static string persistentDataPath => System.IO.Directory.CreateDirectory(System.IO.Path.Combine(
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "PhotoGame")).FullName;
}

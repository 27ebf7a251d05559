// A plain stand-in for the Unity engine, which no registry serves: the members that the game's
// scripts call and the few that the host in example/ needs to build objects and run frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { A, D, Escape }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public void Normalize()
    {
        float m = MathF.Sqrt(x * x + y * y);
        if (m > 0) { x /= m; y /= m; }
    }

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public class GameObject
{
    // The objects of the loaded scene and those kept by DontDestroyOnLoad.
    public static List<GameObject> All = new();
    public string name, tag;
    public bool activeSelf = true, kept;
    public readonly Transform transform;
    public readonly List<Component> components = new();

    public GameObject(string name, string tag = "Untagged")
    {
        this.name = name;
        this.tag = tag;
        transform = AddComponent<Transform>();
        All.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public static GameObject Find(string name) => All.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) => All.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    /// <summary>
    /// parent is a plain field here, so assigning it keeps localPosition and the world position
    /// shifts with the new parent. Unity's parent setter keeps the world position instead.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    /// <summary>
    /// up is fixed at (0, 1) here, while in Unity it turns with the transform's rotation.
    /// </summary>
    public Vector3 up => new Vector3(0, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public class MonoBehaviour : Component
{
    public bool started;
    public void Invoke(string method, float time) => Engine.Timers.Add((this, method, time));

    public static void Destroy(GameObject g)
    {
        // Here the object is deactivated and removed from All at the call itself, whereas Unity
        // destroys it only after the current Update loop.
        g.activeSelf = false;
        GameObject.All.Remove(g);
    }

    public static void DontDestroyOnLoad(GameObject g) => g.kept = true;
}

public class Rigidbody2D : Component
{
    public Vector2 v;
    public float gravityScale = 1, mass = 1;
    public Vector2 velocity { get => v; set => v = value; }

    public void AddForce(Vector2 force)
    {
        v.x += force.x / mass * 0.02f;
        v.y += force.y / mass * 0.02f;
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new Vector2(1, 1);
}

public class BoxCollider2D : Collider2D { }

public class Collision2D
{
    public GameObject gameObject;
}

public class AudioSource : Component
{
    /// <summary>
    /// Play only prints the object's name and "plays", while Unity plays the source's audio clip.
    /// </summary>
    public void Play() => Console.WriteLine(gameObject.name + " plays");
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public static class Input
{
    // held is what the host presses; a frame compares it with the frame before.
    public static HashSet<KeyCode> held = new(), now = new(), before = new();
    public static bool GetKey(KeyCode key) => now.Contains(key);
    public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
}

public static class Time
{
    public static float timeScale = 1;
}

public static class PlayerPrefs
{
    // Kept in the file that the host names, one key=value a line; in memory when none is named.
    public static string file;
    static Dictionary<string, int> prefs;

    static Dictionary<string, int> Prefs => prefs ??= file != null && File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? value : 0;
    public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
    public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
    public static void Use(string name) { file = name; prefs = null; }

    static void Save()
    {
        if (file != null) File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Application
{
    public static bool quit;
    public static void OpenURL(string url) => Console.WriteLine("opens " + url);

    public static void Quit()
    {
        Console.WriteLine("quits");
        quit = true;
    }
}

// Runs frames as the engine would: Start, Update, physics with its contacts, Invoke's timers,
// then a scene load, whose objects the host builds.
public static class Engine
{
    public static Action<string> BuildScene;
    public static string Scene, next;
    public static List<(MonoBehaviour b, string method, float time)> Timers = new();
    static List<(Collider2D, Collider2D)> touching = new();

    public static void Reset()
    {
        GameObject.All.Clear();
        Timers.Clear();
        Input.held.Clear();
        next = null;
        Time.timeScale = 1;
        Application.quit = false;
        PlayerPrefs.Use(null);
    }

    public static void Load(string scene)
    {
        GameObject.All.RemoveAll(g => !g.kept);
        touching.Clear();
        Scene = scene;
        BuildScene(scene);
    }

    public static IEnumerable<T> Active<T>() =>
        GameObject.All.ToList().SelectMany(g => g.components.OfType<T>()).ToList()
            .Where(c => (c as Component).gameObject.activeInHierarchy);

    static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

    static void Send(GameObject g, string method, object arg)
    {
        foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, method, arg);
    }

    // A contact stops the body's vertical speed and sets it against the other collider.
    static void Rest(Collider2D a, Collider2D other)
    {
        var r = a.GetComponent<Rigidbody2D>();
        if (r == null) return;
        r.v.y = 0;
        Vector3 p = a.transform.position, o = other.transform.position;
        float gap = (a.size.y + other.size.y) / 2;
        a.transform.position = new Vector3(p.x, p.y > o.y ? o.y + gap : o.y - gap, p.z);
    }

    public static void Frame()
    {
        Input.before = Input.now;
        Input.now = new(Input.held);
        foreach (var b in Active<MonoBehaviour>()) if (!b.started) { b.started = true; Call(b, "Start"); }
        foreach (var b in Active<MonoBehaviour>()) if (b.started) Call(b, "Update");

        float dt = 0.02f * Time.timeScale;
        foreach (var r in Active<Rigidbody2D>())
        {
            r.v.y -= 9.81f * r.gravityScale * dt;
            r.transform.position += new Vector3(r.v.x * dt, r.v.y * dt);
        }

        var cols = Active<Collider2D>().ToList();
        List<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider2D a = cols[i], c = cols[j];
                Vector3 pa = a.transform.position, pc = c.transform.position;
                if (a.gameObject == c.gameObject || a.GetComponent<Rigidbody2D>() == null && c.GetComponent<Rigidbody2D>() == null
                    || Math.Abs(pa.x - pc.x) >= (a.size.x + c.size.x) / 2 || Math.Abs(pa.y - pc.y) >= (a.size.y + c.size.y) / 2) continue;
                now.Add((a, c));
                if (touching.Contains((a, c)) || touching.Contains((c, a))) continue;
                if (a.isTrigger || c.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", c);
                    Send(c.gameObject, "OnTriggerEnter2D", a);
                    continue;
                }
                Rest(a, c);
                Rest(c, a);
                Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject });
                Send(c.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        touching = now;

        var due = Timers.ToList();
        Timers.Clear();
        foreach (var t in due)
        {
            if (t.time - dt > 0.0001f) Timers.Add((t.b, t.method, t.time - dt));
            else if (GameObject.All.Contains(t.b.gameObject)) Call(t.b, t.method);
        }

        if (next != null)
        {
            string scene = next;
            next = null;
            Load(scene);
        }
    }
}

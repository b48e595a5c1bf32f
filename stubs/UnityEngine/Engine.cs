// Stand-in for the Unity engine: the frame loop, lifecycle messages, coroutines, invokes, time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine;

// Host-only: drives frames and resets the world.
public static class Engine
{
    class InvokeEntry { public MonoBehaviour owner; public string method; public double time; public float repeat; public bool dead; }

    internal static double s_time;
    static int s_frame;
    static readonly List<Coroutine> s_coroutines = new();
    static readonly List<InvokeEntry> s_invokes = new();
    static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
    const double Eps = 1e-6;

    public static void RunFrame(float deltaTime)
    {
        s_frame++;
        s_time += Time.deltaTime = deltaTime;

        foreach (var b in Live().Where(b => !b.m_started).ToList())
            if (!b.m_started && b.isActiveAndEnabled) { b.m_started = true; Send(b, "Start"); }
        foreach (var b in Live().Where(b => b.m_started).ToList())
            if (b.isActiveAndEnabled) Send(b, "Update");

        foreach (var c in s_coroutines.ToArray())
        {
            if (c.m_done) continue;
            if (c.m_owner.m_destroyed) c.m_done = true;
            else if (c.m_frame < s_frame && Ready(c.m_wait, c.m_until)) Step(c);
        }
        s_coroutines.RemoveAll(c => c.m_done);

        foreach (var i in s_invokes.ToArray())
        {
            if (i.owner.m_destroyed) i.dead = true;
            if (i.dead || s_time < i.time - Eps) continue;
            if (i.repeat > 0) i.time += i.repeat; else i.dead = true;
            var m = FindMethod(i.owner.GetType(), i.method);
            if (m == null) Console.Error.WriteLine("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            else Call(i.owner, m);
        }
        s_invokes.RemoveAll(i => i.dead);

        Input.Clear();
    }

    public static void Reset()
    {
        foreach (var g in GameObject.s_all.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(g);
        foreach (var g in GameObject.s_all.ToArray()) Object.Destroy(g);
        GameObject.s_all.Clear();
        s_coroutines.Clear();
        s_invokes.Clear();
        Input.Clear();
        Input.mousePosition = Vector3.zero;
        EventSystem.current = null;
        Application.quitRequested = false;
        s_time = Time.deltaTime = s_frame = 0;
    }

    static IEnumerable<MonoBehaviour> Live() =>
        GameObject.s_all.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<MonoBehaviour>().Where(b => b.m_awoken);

    // Lifecycle methods are found by name on the type or any base class below MonoBehaviour.
    internal static MethodInfo FindMethod(Type type, string name)
    {
        if (s_methods.TryGetValue((type, name), out var m)) return m;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
        return s_methods[(type, name)] = m;
    }

    static void Call(Behaviour b, MethodInfo m)
    {
        try
        {
            var r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
        }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    internal static void Send(Behaviour b, string name)
    {
        var m = FindMethod(b.GetType(), name);
        if (m != null) Call(b, m);
    }

    internal static void Awaken(Behaviour b)
    {
        if (!b.m_awoken) { b.m_awoken = true; Send(b, "Awake"); }
        if (b.isActiveAndEnabled) Enable(b);
    }

    internal static void Enable(Behaviour b)
    {
        if (!b.m_enabledState) { b.m_enabledState = true; Send(b, "OnEnable"); }
    }

    // Coroutines stop when the object goes inactive, not when only the behaviour is disabled.
    internal static void Disable(Behaviour b, bool stopCoroutines)
    {
        if (stopCoroutines && b is MonoBehaviour mb) StopCoroutines(mb);
        if (b.m_enabledState) { b.m_enabledState = false; Send(b, "OnDisable"); }
    }

    // Parent first, then children in order; per object each behaviour gets Awake then OnEnable.
    internal static void Activate(GameObject go)
    {
        foreach (var c in go.m_components.ToArray())
            if (c is Behaviour b && !b.m_destroyed && go.activeInHierarchy) Awaken(b);
        foreach (var ch in go.transform.m_children.ToArray())
            if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
    }

    internal static void Deactivate(GameObject go)
    {
        foreach (var c in go.m_components.ToArray())
            if (c is Behaviour b) Disable(b, true);
        foreach (var ch in go.transform.m_children.ToArray())
            if (ch.gameObject.m_active) Deactivate(ch.gameObject);
    }

    internal static void DestroyGameObject(GameObject go)
    {
        if (go.m_dying) return;
        var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
        foreach (var g in all) g.m_dying = true;
        if (go.activeInHierarchy) Deactivate(go);
        foreach (var g in all)
            foreach (var c in g.m_components.ToArray())
                if (c is Behaviour b && b.m_awoken && !b.m_destroyed) Send(b, "OnDestroy");
        go.transform.Link(null);
        foreach (var g in all) foreach (Object o in g.m_components.Append<Object>(g)) o.m_destroyed = true;
        GameObject.s_all.RemoveAll(g => g.m_destroyed);
    }

    internal static void DestroyComponent(Component c)
    {
        if (c is Behaviour b) { Disable(b, true); if (b.m_awoken) Send(b, "OnDestroy"); }
        c.m_destroyed = true;
        c.m_gameObject.m_components.Remove(c);
        if (c is MonoBehaviour mb) CancelInvokes(mb);
    }

    internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
        s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = s_time + time, repeat = repeat });

    internal static void CancelInvokes(MonoBehaviour owner)
    {
        foreach (var i in s_invokes) if (ReferenceEquals(i.owner, owner)) i.dead = true;
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine == null) { Console.Error.WriteLine("StartCoroutine: routine is null"); return null; }
        if (!owner.gameObject.activeInHierarchy)
        {
            Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine(owner, routine);
        s_coroutines.Add(c);
        Step(c);
        return c;
    }

    internal static void StopCoroutines(MonoBehaviour owner)
    {
        foreach (var c in s_coroutines) if (ReferenceEquals(c.m_owner, owner)) c.m_done = true;
    }

    static bool Ready(object wait, double until) => wait is WaitForSeconds ? s_time >= until - Eps
        : wait is AsyncOperation op ? op.isDone : !(wait is Coroutine co) || co.m_done;

    // Runs a coroutine until its next yield; a yielded IEnumerator runs nested at once.
    static void Step(Coroutine c)
    {
        while (!c.m_done)
        {
            var top = c.m_stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); c.m_done = true; return; }
            if (c.m_done) return;
            if (!more) { c.m_stack.Pop(); c.m_done = c.m_stack.Count == 0; continue; }
            object y = top.Current;
            if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
            c.m_wait = y;
            c.m_frame = s_frame;
            if (y is WaitForSeconds w) c.m_until = s_time + w.m_seconds;
            return;
        }
    }
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour m_owner;
    internal readonly Stack<IEnumerator> m_stack = new();
    internal object m_wait;
    internal double m_until;
    internal int m_frame;
    internal bool m_done;
    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_seconds;
    public WaitForSeconds(float seconds) => m_seconds = seconds;
}

public class AsyncOperation : YieldInstruction
{
    /// <summary>
    /// A plain AsyncOperation here never reports done and its progress stays 0, so a coroutine
    /// yielding one never resumes. Unity's engine completes its operations and reports their real
    /// progress.
    /// </summary>
    public virtual bool isDone => false;
    public virtual float progress => isDone ? 1f : 0f;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time => (float)Engine.s_time;
}

public static class Input
{
    static readonly Dictionary<string, float> s_axes = new();
    static readonly HashSet<int> s_buttons = new();

    public static Vector3 mousePosition { get; set; }
    /// <summary>
    /// An axis that was never set reads 0 here, while Unity throws for an axis name not defined in
    /// its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out var v) ? v : 0f;
    public static bool GetMouseButton(int button) => s_buttons.Contains(button);

    // Host-only; cleared after the next frame runs.
    public static void SetAxis(string name, float value) => s_axes[name] = value;
    public static void SetMouseButton(int button, bool down) { if (down) s_buttons.Add(button); else s_buttons.Remove(button); }
    internal static void Clear() { s_axes.Clear(); s_buttons.Clear(); }
}

public static class Application
{
    // Host-only: set by Quit().
    public static bool quitRequested { get; set; }
    /// <summary>
    /// Quit only raises the flag, and frames keep running until the host stops them, unlike a Unity
    /// player, which closes.
    /// </summary>
    public static void Quit() => quitRequested = true;
    /// <summary>
    /// Resolves to a StreamingAssets folder beside the host's executable, not to Unity's
    /// platform-specific location inside the player data.
    /// </summary>
    public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    /// <summary>
    /// Always true here, whereas Unity returns false in the editor outside play mode.
    /// </summary>
    public static bool isPlaying => true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

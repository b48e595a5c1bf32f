// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    string m_name;
    internal bool m_destroyed;

    public virtual string name { get => m_name; set => m_name = value; }

    // A destroyed object compares equal to null, like in Unity.
    public static bool operator ==(Object a, Object b)
    {
        bool an = a is null || a.m_destroyed, bn = b is null || b.m_destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !(o is null) && !o.m_destroyed;
    // Identity for any non-null argument (matches the hash); a destroyed object also equals null.
    public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && m_destroyed);
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        // Any other kind of object, such as a ScriptableObject, is copied member by member here,
        // so arrays and lists it refers to stay shared with the original. Unity copies its
        // serialized data instead.
        if (src == null) { var copy = (T)original.MemberwiseClone(); copy.name += "(Clone)"; return copy; }
        var map = new Dictionary<Object, Object>();
        GameObject clone = CloneTree(src, map);
        clone.name = src.name + "(Clone)";
        foreach (var kv in map)
            if (kv.Key is Component c) CopyFields(c, kv.Value, map);
        if (parent != null) clone.transform.Link(parent);
        if (clone.activeInHierarchy) Engine.Activate(clone);
        return (T)map[original];
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name, 0);
        go.m_active = src.m_active;
        map[src] = go;
        map[src.transform] = go.transform;
        foreach (var c in src.m_components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.m_gameObject = go;
            go.m_components.Add(n);
            map[c] = n;
        }
        foreach (var ch in src.transform.m_children)
            CloneTree(ch.gameObject, map).transform.Link(go.transform);
        return go;
    }

    // Stand-in types copy every field not marked [NonSerialized]; game types copy public and
    // [SerializeField] fields. Delegates and UnityEvents are never copied.
    static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
        {
            bool own = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
            foreach (var f in t.GetFields(flags))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)
                    || typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                if (own || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }
    }

    static object Remap(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var c) ? c : v;
        if (v is Array a && a.Rank == 1)
        {
            a = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
            return a;
        }
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var n = (IList)Activator.CreateInstance(v.GetType());
            foreach (var e in l) n.Add(Remap(e, map));
            return n;
        }
        return v;
    }

    /// <summary>
    /// Destruction happens at once here, so the object compares equal to null and OnDisable and
    /// OnDestroy run before Destroy returns. Unity instead defers the actual destruction until
    /// after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go) Engine.DestroyGameObject(go);
        else if (obj is Transform) Console.Error.WriteLine("Can't destroy Transform component of '" + obj.name + "'.");
        else if (obj is Component c) Engine.DestroyComponent(c);
        else obj.m_destroyed = true;
    }

    public static Object[] FindObjectsOfType(Type type) => FindLive(type).ToArray();
    public static T[] FindObjectsOfType<T>() where T : Object => FindLive(typeof(T)).Cast<T>().ToArray();

    static IEnumerable<Object> FindLive(Type type)
    {
        foreach (var go in GameObject.s_all.ToArray())
        {
            if (!go.activeInHierarchy) continue;
            if (type.IsInstanceOfType(go)) yield return go;
            foreach (var c in go.m_components.ToArray())
                if (type.IsInstanceOfType(c)) yield return c;
        }
    }
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> s_all = new();
    internal readonly List<Component> m_components = new();
    internal bool m_active = true, m_dying;
    readonly RectTransform m_transform;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, 0) { }
    public GameObject(string name, params Type[] components) : this(name, 0) { foreach (var t in components) AddComponent(t); }
    internal GameObject(string name, int unused)
    {
        this.name = name;
        // Every game object gets a RectTransform here, so casting any transform to RectTransform
        // succeeds. In Unity only objects given a RectTransform have one, and others have a plain
        // Transform.
        m_transform = new RectTransform { m_gameObject = this };
        m_components.Add(m_transform);
        s_all.Add(this);
    }

    public Transform transform => m_transform;
    public GameObject gameObject => this;
    public bool activeSelf => m_active;
    public bool activeInHierarchy => !m_destroyed && m_active && (m_transform.m_parent is null || m_transform.m_parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (m_active == value || m_destroyed) return;
        bool was = activeInHierarchy;
        m_active = value;
        if (was == activeInHierarchy) return;
        if (value) Engine.Activate(this); else Engine.Deactivate(this);
    }

    public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
    void Collect<T>(List<T> list, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) return;
        list.AddRange(m_components.OfType<T>());
        foreach (var ch in m_transform.m_children) ch.gameObject.Collect(list, includeInactive);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type)) return m_transform;
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (r.m_Type0 != null && r.m_Type0 != type && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
        var c = (Component)Activator.CreateInstance(type, true);
        c.m_gameObject = this;
        m_components.Add(c);
        if (c is Behaviour b && activeInHierarchy) Engine.Awaken(b);
        return c;
    }

    /// <summary>
    /// Only the object's own name is compared, so a name containing '/' never matches here, while
    /// Unity treats '/' as a path through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => s_all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    [NonSerialized] internal GameObject m_gameObject;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject.transform;
    public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }
    public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    bool m_enabled = true;
    // m_enabledState: OnEnable has run and OnDisable has not run since.
    [NonSerialized] internal bool m_awoken, m_started, m_enabledState;

    public bool enabled
    {
        get { return m_enabled; }
        set
        {
            if (m_enabled == value) return;
            m_enabled = value;
            if (m_destroyed || m_gameObject == null || !m_awoken || !m_gameObject.activeInHierarchy) return;
            if (value) Engine.Enable(this); else Engine.Disable(this, false);
        }
    }
    internal bool isActiveAndEnabled => !m_destroyed && m_enabled && m_gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    public void CancelInvoke() => Engine.CancelInvokes(this);
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public void StopAllCoroutines() => Engine.StopCoroutines(this);
    public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component, IEnumerable
{
    [NonSerialized] internal Transform m_parent;
    [NonSerialized] internal List<Transform> m_children = new();

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Vector3 localEulerAngles { get; set; }

    public Transform parent { get => m_parent; set => SetParent(value, true); }
    public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
    public int childCount => m_children.Count;
    public Transform GetChild(int index) => m_children[index];
    /// <summary>
    /// Euler angles are added and kept as given, with no quaternion rotation and no wrapping into 0
    /// to 360 as in Unity. For example, rotating by (0, 0, 350) twice leaves (0, 0, 700).
    /// </summary>
    public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

    // Approximation: sum of localPosition (+ anchoredPosition for RectTransforms) up the chain.
    public Vector3 position
    {
        get
        {
            Vector3 p = Vector3.zero;
            for (var t = this; t != null; t = t.m_parent)
                p += t.localPosition + (t is RectTransform r ? (Vector3)r.anchoredPosition : Vector3.zero);
            return p;
        }
        set { localPosition += value - position; }
    }

    public Transform Find(string n)
    {
        Transform t = this;
        foreach (var part in n.Split('/'))
        {
            t = t.m_children.FirstOrDefault(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }

    public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

    internal void Link(Transform p) { m_parent?.m_children.Remove(this); m_parent = p; p?.m_children.Add(this); }

    // Positions are not adjusted for worldPositionStays (see position's approximation).
    public void SetParent(Transform parent, bool worldPositionStays = true)
    {
        if (ReferenceEquals(parent, m_parent) || m_destroyed) return;
        for (var t = parent; t != null; t = t.m_parent)
            if (ReferenceEquals(t, this)) { Console.Error.WriteLine("SetParent: '" + name + "' can't be its own ancestor."); return; }
        var go = gameObject;
        bool was = go.activeInHierarchy;
        Link(parent);
        bool now = go.activeInHierarchy;
        if (was == now) return;
        if (now) Engine.Activate(go); else Engine.Deactivate(go);
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; }
    public Vector2 anchoredPosition { get; set; }
    /// <summary>
    /// The rect is always centred, as if the pivot were (0.5, 0.5), and anchors are ignored, so
    /// sizeDelta (100, 40) gives x -50 and y -20. Unity offsets the rect by the pivot and adds the
    /// anchors' span to its size.
    /// </summary>
    public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

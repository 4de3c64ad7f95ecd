// Stand-in for the Unity engine (objects, components, transforms, coroutines). It renders nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    string objectName = "";
    internal bool destroyed;

    public virtual string name { get => objectName; set => objectName = value; }
    static bool Dead(Object o) => o is null || o.destroyed;
    public static implicit operator bool(Object o) => !Dead(o);
    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o ? this == o : other is null && Dead(this);
    public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static Object Instantiate(Object original) => Host.Clone(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
    // Takes effect at the end of the frame (t seconds of game time later).
    public static void Destroy(Object obj) => Host.QueueDestroy(obj, 0f);
    public static void Destroy(Object obj, float t) => Host.QueueDestroy(obj, t);
    internal Object ShallowCopy() => (Object)MemberwiseClone();
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true, asset;   // asset: a prefab, outside the scene
    readonly Transform trans = new Transform();

    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        trans.go = this;
        trans.id = Host.NextId();
        components.Add(trans);
        if (inScene) Host.Roots.Add(this);
    }

    /// <summary>
    /// Any string is taken as a tag here, and the tag finders below only match strings; Unity
    /// throws for a tag that is not defined in its tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public Transform transform => trans;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (trans.parentT is null || trans.parentT.go.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        Host.ActiveChanged(this, was);
    }

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Host.Create(typeof(T));
        c.go = this;
        components.Add(c);
        Host.Added(c);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default(T);
    }

    public T GetComponentInChildren<T>()
    {
        var list = Host.Collect<T>(this, true);
        return list.Count > 0 ? list[0] : default(T);
    }

    public T[] GetComponentsInChildren<T>() => Host.Collect<T>(this, false).ToArray();
    public void SendMessage(string methodName) => Host.Send(this, methodName, "SendMessage " + methodName + " has no receiver!");
    public static GameObject Find(string name) => Host.First(g => g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => Host.First(g => g.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Find(g => g.tag == tag, false).ToArray();
}

public class Component : Object
{
    internal GameObject go;
    internal int id;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go.name; set => go.name = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
    bool isEnabled = true;
    public bool enabled { get => isEnabled; set { if (isEnabled != value) { isEnabled = value; Host.EnabledChanged(this); } } }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, onEnabled, started;   // engine state, not copied by Instantiate
    public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
}

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 lp;
    internal Quaternion lr = Quaternion.identity;

    internal Transform() { }
    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 position
    {
        get => parentT is null ? lp : parentT.position + parentT.rotation * lp;
        set => lp = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
    }
    public Quaternion rotation
    {
        get => parentT is null ? lr : parentT.rotation * lr;
        set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
    public Vector3 forward => rotation * Vector3.forward;

    // Setting the parent keeps the world position and rotation.
    public Transform parent
    {
        get => parentT;
        set
        {
            if (ReferenceEquals(value, parentT)) return;
            Vector3 wp = position; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            if (parentT is null) Host.Roots.Remove(go); else parentT.children.Remove(this);
            parentT = value;
            if (!(value is null)) value.children.Add(this);
            else if (Host.Live(go)) Host.Roots.Add(go);
            position = wp; rotation = wr;
            Host.ActiveChanged(go, was);
        }
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => index >= 0 && index < children.Count ? children[index] : throw new Exception("Transform child out of bounds");
    // A direct child by name, active or not.
    public Transform FindChild(string name) => children.Find(c => c.go.name == name);
    public int GetSiblingIndex() => parentT is null ? Host.Roots.IndexOf(go) : parentT.children.IndexOf(this);
    public void LookAt(Transform target) { if (target) LookAt(target.position); }
    public void LookAt(Vector3 worldPosition)
    {
        Vector3 d = worldPosition - position;
        if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d);
    }
    // Along the transform's own axes.
    public void Translate(Vector3 translation) => position = position + rotation * translation;
    // Euler degrees about the transform's own axes.
    public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator routine;
    internal double until;    // resumes once Time.time reaches this
    internal int stepFrame;   // the frame of its last step
    internal bool done;
    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class HideInInspectorAttribute : Attribute { }

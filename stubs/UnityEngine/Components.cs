// Stand-in for the Unity engine (physics, animation, particle and audio components). It renders nothing and plays no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }

    // The nearest Rigidbody on this object or a parent.
    internal Rigidbody Body()
    {
        for (Transform t = transform; !(t is null); t = t.parentT) { var rb = t.go.GetComponent<Rigidbody>(); if (!(rb is null)) return rb; }
        return null;
    }

    internal virtual Vector3 Center => Vector3.zero;
    internal virtual Vector3 Half => Vector3.one * 0.5f;

    // The axis-aligned world box around the rotated local box.
    internal void Bounds(out Vector3 min, out Vector3 max)
    {
        Quaternion r = transform.rotation;
        Vector3 c = transform.position + r * Center, h = Half, ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
        float hx = Math.Abs(h.x), hy = Math.Abs(h.y), hz = Math.Abs(h.z);
        var e = new Vector3(Math.Abs(ax.x) * hx + Math.Abs(ay.x) * hy + Math.Abs(az.x) * hz,
                            Math.Abs(ax.y) * hx + Math.Abs(ay.y) * hy + Math.Abs(az.y) * hz,
                            Math.Abs(ax.z) * hx + Math.Abs(ay.z) * hy + Math.Abs(az.z) * hz);
        min = c - e;
        max = c + e;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    internal override Vector3 Center => center;
    internal override Vector3 Half => size * 0.5f;
}

// Along its local Y axis.
public class CapsuleCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;
    public float height { get; set; } = 2f;
    internal override Vector3 Center => center;
    /// <summary>
    /// Unity's capsule also has a direction property for lying along X or Z; this stub has none.
    /// </summary>
    internal override Vector3 Half => new Vector3(radius, Math.Max(height / 2f, radius), radius);
}

public class Collision
{
    internal Collision(Collider other) { collider = other; }
    // The other collider.
    public Collider collider { get; }
    public GameObject gameObject => collider.gameObject;
}

public class Animation : Behaviour
{
    List<string> names = new List<string>();
    List<AnimationClip> clips = new List<AnimationClip>();
    int current = -1, version;
    float playTime;
    bool fresh;

    public void AddClip(AnimationClip clip, string newName)
    {
        int i = names.IndexOf(newName);
        if (i >= 0) clips[i] = clip; else { names.Add(newName); clips.Add(clip); }
    }

    // Plays that clip from its start; an unknown name does nothing.
    public void CrossFade(string animation)
    {
        int i = names.IndexOf(animation);
        // No blending: the new clip replaces the old one at once, whereas Unity fades over 0.3 s
        // by default.
        if (i >= 0) { current = i; playTime = 0f; fresh = true; version++; }
    }

    public bool IsPlaying(string name) => current >= 0 && names[current] == name;

    // Sends each event whose time the clip passes; the clip loops at its latest event.
    internal void Advance(float dt)
    {
        AnimationClip clip = current < 0 ? null : clips[current];
        if (clip is null || dt <= 0f) return;
        float length = 0f, from = playTime, to = playTime + dt;
        foreach (var e in clip.events) length = Math.Max(length, e.time);
        bool inclusive = fresh;
        int v = version;
        fresh = false;
        while (true)
        {
            foreach (var e in clip.events.ToArray())
                if ((inclusive ? e.time >= from : e.time > from) && e.time <= to)
                {
                    Host.Send(gameObject, e.functionName, "AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
                    if (v != version || destroyed) return;
                }
            if (length < 1e-4f || to < length) { playTime = to; return; }
            to -= length; from = 0f; inclusive = false;
        }
    }
}

public class AnimationClip : Object
{
    internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
    public void AddEvent(AnimationEvent evt) => events.Add(evt);
}

public class AnimationEvent
{
    public string functionName { get; set; } = "";
    public float time { get; set; }
}

public class ParticleSystem : Component
{
    public float emissionRate { get; set; } = 10f;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
}

public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public bool ignoreListenerVolume { get; set; }
    // Plays nothing: prints the clip's name.
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.Out.WriteLine("PlayClipAtPoint: " + clip.name);
}

public class AudioClip : Object
{
    AudioClip() { }
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
}

public class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1;
}
